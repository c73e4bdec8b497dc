using UnityEngine;

// The scene table: what the editor's scene files would create, one builder a scene.
public static partial class Scenes
{
    public const string First = "SETUP";

    public static void Register()
    {
        Host.RegisterScene("SETUP", Setup);
        Host.RegisterScene("TESTMODEL", TestModel);
        Host.RegisterScene("MAINMENU", MainMenu);
        Host.RegisterScene("LoadingSceneSingle", LoadingSingle);
        Host.RegisterScene("LoadingSceneMulti", LoadingMulti);
        Host.RegisterScene("SEQ1", Seq1);
        Host.RegisterScene("aftergame", AfterGame);
        Host.RegisterScene("PROLOGUE", Prologue);
        Host.RegisterScene("SingleGame", SingleGame);
        Host.RegisterScene("MultiplayerConnection", MultiplayerConnection);
        Host.RegisterScene("DragNDrop", DragNDrop);
        Host.RegisterScene("SANPEDRO", SanPedro);
        Host.RegisterScene("MULTIPLAYER", Multiplayer);
        Host.RegisterScene("SANDBOX", Sandbox);
    }
}
