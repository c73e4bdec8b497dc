/*
 * Loads the MAINMENU scene in Start, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scenemanager : MonoBehaviour {
    void Start () {
        SceneManager.LoadScene("MAINMENU");

    }
	

}
