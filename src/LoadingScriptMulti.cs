/*
 * Loads the current sequence scene in the background and holds activation until every player in
 * the room reports that its own load reached the ready point. Each client announces readiness with
 * a cached Photon event sent to all players, including itself. OnEventCall collects the senders in
 * readyPlayers and rechecks after every event, activating the scene once the set matches the
 * room's player count. A player leaving or a disconnect releases activation at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class LoadingScriptMulti : Photon.PunBehaviour {

    private const byte LoadingEventOffSet = 9;

    private const byte EventLoading = 10;

    private const byte EventFinished = 11;

    public Slider slider;
    private AsyncOperation async;
    private HashSet<PhotonPlayer> readyPlayers = new HashSet<PhotonPlayer>();

    private bool isSceneReady;
    private string sceneToLoad;

    void Start()
    {
        sceneToLoad = SceneLoaderManager.Instance.CurrentScene();
        Debug.Log(sceneToLoad);
        PhotonNetwork.OnEventCall += OnEventCall;
        this.StartCoroutine("LoadScene");
        isSceneReady = false;
    }

    void OnDestroy()
    {
        readyPlayers.Clear();
        PhotonNetwork.OnEventCall -= OnEventCall;
    }

    void OnDisable()
    {
        readyPlayers.Clear();
        PhotonNetwork.OnEventCall -= OnEventCall;
    }

    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync(sceneToLoad);
        // With activation held, Unity stops progress at 0.9 until allowSceneActivation is set.
        // That is why 0.9 marks the ready point and why the slider divides by it.
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            Debug.Log(async.progress);
            float progress = Mathf.Clamp01(async.progress / 0.9f);
            slider.value = progress;
            if (async.progress == 0.9f)
            {
                // Set before raising the event, so the local copy of the event, which arrives
                // later, can pass the check in OnSceneLoaded.
                isSceneReady = true;

                PhotonNetwork.RaiseEvent(EventFinished, "Tapos na sya",
                    true, new RaiseEventOptions() { Receivers = ReceiverGroup.All, CachingOption = EventCaching.AddToRoomCache });

                LoadingExtention.SetPlayerReady(PhotonNetwork.player);
                // The coroutine ends here; from now on, activation is driven only by OnEventCall
                // and the disconnect callbacks.
                this.StopCoroutine("LoadScene");
            }
            yield return null;
        }
    }

    bool IsFinishedbyAll()
    {
        // With two players, the first event leaves the set at 1 and the check fails; the second
        // brings it to 2 and it matches.
        return PhotonNetwork.room != null && readyPlayers.Count == PhotonNetwork.room.PlayerCount;
    }

    void OnSceneLoaded()
    {
        if (isSceneReady && IsFinishedbyAll())
        {
            async.allowSceneActivation = true;
        }
    }

    private void OnEventCall(byte eventCode, object content, int senderID)
    {
        PhotonPlayer sender = PhotonPlayer.Find(senderID);

        Debug.Log(content + " " + sender);

        switch (eventCode)
        {
            case EventFinished:
                // The set ignores duplicates, so a repeated event from the same sender does not
                // inflate the count.
                if (!readyPlayers.Contains(sender))
                {
                    readyPlayers.Add(sender);
                }
                break;
            case EventLoading:
                break;
            default:
                break;
        }

        OnSceneLoaded();
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("loading script onphotonplayerdisconnected");
        async.allowSceneActivation = true;
    }

    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("loading script ondisconnectedphoton");
        async.allowSceneActivation = true;
    }
}
