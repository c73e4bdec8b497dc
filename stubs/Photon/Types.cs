// Stand-in for the networking plug-in's players, rooms, options and client states.
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// A subset of the library's states, lacking ones such as ConnectingToNameServer, so the members'
/// numeric values differ too.
/// </summary>
public enum ClientState
{
    Uninitialized,
    PeerCreated,
    ConnectingToMasterserver,
    Authenticated,
    ConnectedToMaster,
    JoinedLobby,
    Joining,
    Joined,
    Leaving,
    Disconnected
}

public enum ReceiverGroup : byte
{
    Others = 0,
    All = 1,
    MasterClient = 2
}

public class RaiseEventOptions
{
    public ReceiverGroup Receivers;
    public EventCaching CachingOption;
}

public class RoomOptions
{
    public byte MaxPlayers;
}

public class TypedLobby
{
}

public class RoomInfo
{
    // A room the player names (the example's room field stands in for a room list).
    public RoomInfo(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

public class Room : RoomInfo
{
    internal Room(string name) : base(name)
    {
    }

    public int PlayerCount => PhotonNetwork.players.Count;

    public Hashtable CustomProperties { get; } = new Hashtable();

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        PhotonNetwork.SetProperties(0, CustomProperties, propertiesToSet);
    }
}

public class PhotonPlayer
{
    internal PhotonPlayer(bool isLocal, int id, string name)
    {
        IsLocal = isLocal;
        ID = id;
        NickName = name;
    }

    public int ID { get; internal set; }

    public string NickName { get; internal set; }

    public bool IsLocal { get; }

    public bool IsMasterClient => PhotonNetwork.inRoom && ID == PhotonNetwork.players.Keys.Min();

    public Hashtable CustomProperties { get; } = new Hashtable();

    /// <summary>
    /// expectedValues and webForward are ignored, so there is no compare-and-set check like the
    /// library's.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues, bool webForward)
    {
        PhotonNetwork.SetProperties(ID, CustomProperties, propertiesToSet);
    }

    public static PhotonPlayer Find(int ID)
    {
        PhotonNetwork.players.TryGetValue(ID, out PhotonPlayer player);
        return player;
    }

    public override string ToString() => "#" + ID + " '" + NickName + "'";
}
