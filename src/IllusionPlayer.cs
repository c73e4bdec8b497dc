/*
 * In a Photon room, spawns the opponent's pieces with the team opposite to this client, outside
 * ActiveList.
 */
using UnityEngine;

public class IllusionPlayer : BasePlayer
{
    private bool isMasterClient;
    void Start()
    {
        if (PhotonNetwork.inRoom == true)
        {
            isMasterClient = PhotonNetwork.player.IsMasterClient;
            SummonAllEnemy(isMasterClient == true ? false : true, PlayManager.Instance.enemyPieces);
        }
    }
}
