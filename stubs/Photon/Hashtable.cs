// Stand-in for the networking plug-in's Hashtable: the key-value table of properties and event contents.
namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Hashtable
    {
    }
}
