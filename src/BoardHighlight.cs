/*
 * Shows markers over the tiles a piece may move to. It reuses inactive markers from a pool and
 * instantiates new ones only when none are free; hiding just deactivates the whole pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardHighlight : MonoBehaviour
{
    public static BoardHighlight Instance { set; get; }
    public GameObject highlightPrefab;
    private List<GameObject> highlightList;

    private void Start()
    {
        Instance = this;
        highlightList = new List<GameObject>();
    }
    private GameObject GetHighlightObject()
    {
        GameObject go = highlightList.Find(g => !g.activeSelf);
        if(go==null)
        {
            go = Instantiate(highlightPrefab);
            highlightList.Add(go);
        }

        return go;
    }

    public void HighlightAllowedMoves(bool[,] moves)
    {
        // Scans a 9 by 8 grid matching the arrays GamePieces builds. Each true cell gets a marker
        // above its tile center, so cell (2,3) lands at (2.5, 0.6, 3.5).
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if(moves[i,j])
                {
                    GameObject go = GetHighlightObject();
                    go.SetActive(true);
                    go.transform.position = new Vector3(i + 0.5f, 0.6f, j + 0.5f);
                }
            }
        }
    }
    public void HideAllHighlights()
    {
        foreach (GameObject go in highlightList)
            go.SetActive(false);
    }
}
