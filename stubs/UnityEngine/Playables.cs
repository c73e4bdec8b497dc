// Stand-in for the game engine's timeline player: whether it plays.
namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; } = PlayState.Paused;

        public void Play() => state = PlayState.Playing;
        public void Stop() => state = PlayState.Paused;
    }
}
