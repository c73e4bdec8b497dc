/*
 * Settles encounters between pieces by comparing where their tags sit in the human player's prefab
 * list. It also removes a piece from the owning player's list before destroying it, and clears
 * both players' lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Arbiter : MonoBehaviour
{
    public static int Judge(string baseName, string collName)
    {
        List<GameObject> armyList = HumanPlayer.Instance.PrefabList;
        Debug.Log(baseName + " <<baseA, colliderA>> " + collName);

        // FindIndex gives -1 when no prefab has the tag. The result is base index minus collider
        // index, so base at 2 and collider at 5 gives -3; the sign shows which prefab comes first
        // in the list.
        var prefabBase = armyList.FindIndex(go => go.tag.Equals(baseName));
        var prefabC = armyList.FindIndex(go => go.tag.Equals(collName));
        Debug.Log(prefabBase + baseName+"<< base & collider >>"+ collName +prefabC);

        return prefabBase - prefabC;

    }
    public static void RemoveObject(bool isWhite ,GameObject go)
    {
        bool isCurrentTurn = true;
        // When the removed piece's side is the side to move, the running move coroutine is stopped
        // first.
        if (isWhite == GameBoardManager.Instance.IsWhiteTurn)
        {
             GameBoardManager.Instance.StopCoroutine();
        }
        if(!isWhite)
        {
            if (AiPlayer.AiActive)
            {
                AiPlayer.Instance.RemovePiece(go);
                Debug.Log("AI has: "+AiPlayer.Instance.ActiveList.Count);

            }
            else
            {
                HumanPlayer.Instance.RemovePiece(go);
            }
               
                        
        }
        else if(isWhite==isCurrentTurn)
        {
            HumanPlayer.Instance.RemovePiece(go);
           Debug.Log("Human has: " + HumanPlayer.Instance.ActiveList.Count);

        }
        Destroy(go);
    }

    public static void RemoveAll()
    {
        HumanPlayer.Instance.RemoveAll();
        AiPlayer.Instance.RemoveAll();

    }
}
