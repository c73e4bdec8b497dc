/*
 * Loads the scene named by SceneLoaderManager.CurrentScene in the background and mirrors its
 * progress on a slider. Activation is not held, so the scene switches as soon as loading ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class LoadingScriptSingle : MonoBehaviour {

    public Slider slider;
    private AsyncOperation async;
    private string sceneToLoad;
    

    void Start()
    {
        sceneToLoad = SceneLoaderManager.Instance.CurrentScene();
        Debug.Log(sceneToLoad);
        StartCoroutine("LoadMainMenu");
    }

    IEnumerator LoadMainMenu()
    {
        async = SceneManager.LoadSceneAsync(sceneToLoad);
        while (!async.isDone)
        {
            // Unity reports loading up to 0.9 before activation, so dividing by 0.9 maps that
            // range to 0..1; for example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(async.progress / 0.9f);
            Debug.Log(async.progress + "," + progress);
            slider.value = progress;
            yield return null;
        }
    }
    
}
