/*
 * On a button click, wipes all PlayerPrefs, turns the listed images white, unbinds the four
 * in-memory keys, sets MAPSTART back to 0 and clears the log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeletePlayerPrefs : MonoBehaviour
{
    public List<Image> buttons;

    public TextMesh log;

    private string id = "MAPSTART";

    public void clickbutton()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        foreach (Image button in buttons)
        {
            button.GetComponent<Image>().color = Color.white;
        }

        InputComponents.DeleteKeys();
        PlayerPrefs.SetInt(id, 0);
        log.text = string.Empty;
    }
}
