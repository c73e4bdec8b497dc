/*
 * Marks a Photon player as done loading by setting a custom property.
 */
using ExitGames.Client.Photon;

/// <summary>
/// Loading extention.
/// </summary>
public static class LoadingExtention
{
    public const string finishedLoadingProp = "FinishedLoading";

    public static void SetPlayerReady(this PhotonPlayer photonPlayer)
    {
        // For player ID 3 the stored value is "FinishedLoading3", under the fixed key
        // finishedLoadingProp.
        string playerProp = finishedLoadingProp + photonPlayer.ID;
        Hashtable playerCustomProperties = new Hashtable();
        playerCustomProperties[finishedLoadingProp] = playerProp;

        photonPlayer.SetCustomProperties(playerCustomProperties, null, false);
    }
}
