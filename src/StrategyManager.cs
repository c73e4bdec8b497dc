/*
 * Saves the placement of pieces in mySlots to PlayerPrefs as one string and loads the "SingleGame"
 * scene. trylng parses that string back and deletes the key.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;

public class StrategyManager : MonoBehaviour {

    public Transform mySlots;

    public string piecesToSpawn;

    private void Start()
    {
    }

    public void Ready()
    {
        foreach (Transform slot in mySlots)
        {
            if (slot.childCount > 0)
            {
                GameObject go = slot.GetChild(0).gameObject;
                // Each piece is prefixed with '=', so two pieces give "=A|S1=B|S2", appended after
                // any starting value of piecesToSpawn.
                piecesToSpawn += '=' + go.name + '|' + slot.name;
            }
        }
        PlayerPrefs.SetString("PiecesToSpawn", piecesToSpawn);
        Debug.Log(piecesToSpawn);
        SceneManager.LoadScene("SingleGame");
    }

    void trylng()
    {
        string[] pieces = PlayerPrefs.GetString("PiecesToSpawn").Split('=');
        // The leading '=' produces an empty first entry after Split, which this filter drops.
        var my = pieces.Where(r => r != string.Empty);
        foreach (string p in my)
        {
            string[] s = p.Split('|');
        }
        PlayerPrefs.DeleteKey("PiecesToSpawn");
    }
}
