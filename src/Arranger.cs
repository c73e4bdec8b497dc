/*
 * When connected, listens for Player.OnPlayerSet and mirrors a remote placement by moving the
 * first child of the named previous transform under the named new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arranger : Photon.PunBehaviour
{

    private void Start()
    {
        if (PhotonNetwork.connected)
        {
            Player.OnPlayerSet += OnPlayerSetItem;
        }
    }
    private void OnDisable()
    {
        Player.OnPlayerSet -= OnPlayerSetItem;
    }

    private void OnPlayerSetItem(string previousParent,string newParent)
    {
        GameObject itemchild = transform.Find(previousParent).GetChild(0).gameObject;
        itemchild.transform.SetParent(transform.Find(newParent));

    }
    private void Ready()
    {
    }
}
