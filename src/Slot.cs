/*
 * A placement slot that learns at Start whether it belongs to the host panel. On an A-button
 * press, it passes its transform and that flag to Player.Instance.SetSlot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour , IAButtonDown
{
    public bool isHostSlot;

    // Use this for initialization
    void Start()
    {
        // Takes the flag from the nearest PanelScript on this object or one of its parents.
        isHostSlot = transform.GetComponentInParent<PanelScript>().isHost;
    }

    void OnDisable()
    {
    }


    public void OnAButtonDown(PointerEventData pointerData)
    {
        Debug.Log(transform.name);
        Player.Instance.SetSlot(transform , isHostSlot);
    }


    void OnItemSelected(string itemParentName)
    {
        Debug.Log(itemParentName);
    }
}
