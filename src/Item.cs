/*
 * Slot item that copies its parent Slot's host flag at start. It hands itself to Player.SelectItem
 * on an A-button press and turns cyan on pointer enter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Item : MonoBehaviour, IAButtonDown, IPointerEnterHandler
{
    public bool isHost;


    private void Start()
    {
        isHost = GetComponentInParent<Slot>().isHostSlot;
    }

    public void OnAButtonDown(PointerEventData pointerData)
    {
        Debug.Log(PlayManager.Instance.isHost.Equals(isHost));
        Player.Instance.SelectItem(gameObject, isHost);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        gameObject.GetComponent<Image>().color = Color.cyan;
    }
}
