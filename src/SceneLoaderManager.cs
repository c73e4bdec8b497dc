/*
 * Persistent singleton that owns the current scene sequence, a list of scene names walked by
 * SceneEnumerator. Callers select a sequence, then call MoveToNextScene or Reset. Scenes are
 * entered by loading "LoadingSceneSingle", whose script asks CurrentScene what to load. Reset
 * flags a one-time return to "MAINMENU" and drops the sequence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

public class SceneLoaderManager : MonoBehaviour {

    public static SceneLoaderManager Instance
    {
        get; set;
    }

    private bool isReset;

    private SceneEnumerator _sceneEnumerator;

    #region sequence

    readonly string[] Sequence1 = new string[]
    {
        "SEQ1",
        "DragNDrop",
        "SANPEDRO",
        "aftergame"
    };

    readonly string[] MultiSequence = new string[]
    {
        "MultiplayerConnection",
        "DragNDrop",
        "MULTIPLAYER"
    };

    #endregion

    private void Start()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        isReset = false;
    }

    public void SelectSequence1()
    {
        _sceneEnumerator = new SceneEnumerator(Sequence1);
        Debug.Log(Sequence1[0]);
    }

    public void SelectMultiPlayer()
    {
        _sceneEnumerator = new SceneEnumerator(MultiSequence);
        Debug.Log(MultiSequence[0]);
    }


    public void MoveToNextScene(bool isSinglePlayer)
    {
        Debug.Log("sceneEnumerator is null? " + (_sceneEnumerator == null));
        // Throws if no sequence was selected. In multiplayer the index advances, but no scene is
        // loaded here. Example: MultiSequence at index 0 moves to "DragNDrop", then to
        // "MULTIPLAYER", and a third call returns false and resets.
        if (_sceneEnumerator.MoveNext())
        {
            if (isSinglePlayer)
            {
                SceneManager.LoadScene("LoadingSceneSingle");
            }
        }
        else
        {
            Reset();
        }
    }

    public bool IsSceneListNull()
    {
        if (_sceneEnumerator == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public string CurrentScene()
    {
        if(isReset)
        {
            isReset = false;
            return "MAINMENU";
        }
        return (string)_sceneEnumerator.Current;
    }

    public void Reset()
    {
        isReset = true;
        // Needs a selected sequence; callers reached from Photon callbacks check IsSceneListNull
        // first.
        _sceneEnumerator.Reset();
        _sceneEnumerator = null;
        SceneManager.LoadScene("LoadingSceneSingle");
    }
}


/// <summary>
/// Index-based enumerator over a copied name list that starts on the first entry, so Current is
/// valid before any MoveNext call.
/// </summary>
class SceneEnumerator : System.Collections.IEnumerator
{
    private List<string> _sceneList;
    private int _index;

    public SceneEnumerator(string[] arrayScene)
    {
        _sceneList = new List<string>();
        _sceneList = arrayScene.ToList();
        _index = 0;
    }

    public object Current
    {
        get
        {
            Debug.Log("current index " + _index);
            return _sceneList[_index];
        }
    }

    public bool MoveNext()
    {
        _index++;
        if(_index >= _sceneList.Count)
        {
            return false;
        }
        return true;
    }

    public void Reset()
    {
        _index = 0;
        // After clearing, Current throws until a new enumerator is built.
        _sceneList.Clear();
    }
}
