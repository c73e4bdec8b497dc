/*
 * Toggles a pause menu and a mapping panel from the B key or UI buttons, turning off the player's
 * walk script while one is open; Quit raises OnQuitPlayer, leaves any Photon room and resets the
 * scene loader when its scene list is not null.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.EventSystems;

public class InGameMenu : MonoBehaviour
{

    #region Main Menu

    public float range;
    public GameObject menu;
    public GameObject mapping;
    public GameObject player;
    private bool main = false;
    private bool details = false;

    public void OnBButtonDown(PointerEventData pointerData)
    {
        Debug.Log("B button");
        if (mapping.activeSelf)
        {
            Proceed();
        }
        else
        {
            Close(menu, range);
        }
    }

    private void Start()
    {
        menu.SetActive(false);
        mapping.SetActive(false);
    }

    public delegate void QuitPlayer();
    public static event QuitPlayer OnQuitPlayer;

    private void Update()
    {
        if (Input.GetKeyDown(InputComponents.B_Key()))
        {
            OnBButtonDown(null);
        }
    }

    private void Close(GameObject obj, float distance)
    {
        // Every call flips the one shared flag, so visibility follows the toggle count rather than
        // the panel's own state.
        main = !main;
        obj.SetActive(main);
        player.GetComponent<walkscript>().enabled = !main; //Disable player moving
    }

    public void Continue()
    {
        Close(menu, range);
    }

    public void Quit()
    {
        if (OnQuitPlayer != null)
        {
            OnQuitPlayer();
        }
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.Disconnect();
        }
        if (!SceneLoaderManager.Instance.IsSceneListNull()) //거울세계에서 들어온 경우만 거울세계로 돌려보냄
        { 
            SceneLoaderManager.Instance.Reset();
        }
    }

    public void Option()
    {
        // Forcing true makes the first Close hide the menu and the second show the mapping with
        // walking off.
        main = true;
        Close(menu, range);
        Close(mapping, 2.94f);
    }

    public void Proceed()
    {
        // Hides the mapping, then flips back to showing the menu, so the player stays frozen.
        Close(mapping, 2.94f);
        Close(menu, range);
    }

    #endregion
}
