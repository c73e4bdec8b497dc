/*
 * Handles the local player's spawning and input. A button press raycasts from the screen centre
 * onto the board. The hit cell either selects a piece or moves the selected one, either locally
 * or, when online and it is this side's turn, as a message through the PlayerTurnManager. Online,
 * the master client plays the white side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class HumanPlayer : BasePlayer, IAButtonDown, IRecieveSummon
{
    public static HumanPlayer Instance { get; set; }

    private bool isMasterClient;
    private ITurnManager turn;

    private void Start()
    {
        Debug.Log("human loaded");
        turn = GetComponent<PlayerTurnManager>();
        if (PhotonNetwork.connected == true)
        {
            isMasterClient = PhotonNetwork.player.IsMasterClient;
            SpawnAll(isMasterClient, PlayManager.Instance.mySpawnPieces);
        }
        else
        {
            SpawnAll(true, PlayManager.Instance.mySpawnPieces);
        }
        Debug.Log(ActiveList.Count + " human active GO");
        Instance = this;
    }

    public void OnSceneSummon(bool team, List<string> summonPieces) => SpawnAll(team, summonPieces);

    private Vector3 GetCoordinates()
    {
        // Only x and z are filled in. A value of -1 in both marks a miss.
        Vector3 cursor = Vector3.zero;
        // The ray goes through the viewport centre, not the mouse, and reaches 10 units against
        // the BoardPlane and Piece layers.
        Ray mouseRay = Camera.main.ViewportPointToRay(new Vector2(0.5F, 0.5F));

        if (Physics.Raycast(mouseRay, out RaycastHit objectHit, 10, LayerMask.GetMask("BoardPlane", "Piece")))
        {
            Debug.Log("meron na cast");
            cursor.x = objectHit.point.x;
            cursor.z = objectHit.point.z;
        }
        else
        {
            cursor.x = -1;
            cursor.z = -1;
        }
        return cursor;

    }
    private void CheckObject(Vector3 Position)
    {
        // Rejects the -1 miss marker. The floats are cast to int below, so 3.7 becomes cell 3.
        if (Position.x >= 0 && Position.z >= 0)
        {
            Debug.Log(Position.x + " x,y " + Position.z);
            if (Manager.SelectedPiece == null)
            {
                Debug.Log(PhotonNetwork.connected);
                // The network path needs a PlayerTurnManager, a live connection and this side's
                // turn. Otherwise the board manager is called directly.
                if (GetComponent<PlayerTurnManager>() != null && PhotonNetwork.connected == true && isTeamWhite == GameBoardManager.Instance.IsWhiteTurn)
                {
                    Debug.Log("co");
                    // The message layout is "Select|x|z", while moves below send just "x|z".
                    turn.SendTurnSelect("Select|" + ((int)Position.x).ToString() + "|" + ((int)Position.z).ToString());
                }
                else
                {
                    Manager.SelectPiece((int)Position.x, (int)Position.z, isTeamWhite);
                }
            }
            else
            {
                if (GetComponent<PlayerTurnManager>() != null && PhotonNetwork.connected == true && isTeamWhite == GameBoardManager.Instance.IsWhiteTurn)
                {
                    turn.SendTurnMove(((int)Position.x).ToString() + "|" + ((int)Position.z).ToString());
                }
                else
                {
                    Manager.MovePiece((int)Position.x, (int)Position.z, isTeamWhite);
                }
            }
        }
        if (Input.GetMouseButtonDown(1))
        {
            Debug.Log(Position.x + "," + Position.z);
        }
    }

    /// <summary>
    /// Remote pieces get the opposite team, so the master client's opponent is non-white.
    /// </summary>
    public void RecieveSummon(int index, int xAxis, int yAxis) => PhotonEnemySpawnPiece(index, xAxis, yAxis, isMasterClient == true ? false : true);

    private void SendPlayerSummoning()
    {
        foreach (string s in SpawnDetailList)
            turn.SendSummon("Summon|" + s);
    }

    public void OnAButtonDown(PointerEventData pointerData)
    {
        Debug.Log("pco");
        CheckObject(GetCoordinates());
    }
}
