/*
 * On Start, asks SceneLoaderManager.Instance to move to the next scene, passing true.
 */
using UnityEngine;

public class scenemanager1 : MonoBehaviour {

    public string sceneLoadAfterThis;
    public string sceneToLoad;
    public string sceneNextToLoad;

	void Start () {
        SceneLoaderManager.Instance.MoveToNextScene(true);
    }
}
