/*
 * Start skips straight to TESTMODEL once the MAPSTART pref is 1. Until then, Update enables the
 * button only while InputComponents.IsAllMapped() is true, and pindot saves the pref and loads
 * TESTMODEL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MAPSTART : MonoBehaviour {
    public Button pindutan;
    string id = "MAPSTART";

    void Start () {
        if(PlayerPrefs.GetInt(id) == 1)
        {
            SceneManager.LoadScene("TESTMODEL");
        }
	}
	
	void Update () {
        if (InputComponents.IsAllMapped())
        {
            pindutan.GetComponent<Button>().interactable = true;
        }
        else
        {
            pindutan.GetComponent<Button>().interactable = false;
        }
    }
    public void pindot()
    {
        PlayerPrefs.SetInt(id, 1);
        SceneManager.LoadScene("TESTMODEL");
    }
}
