using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PanelScript : MonoBehaviour
{
    public bool isHost;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponentInChildren<Slot>().isHostSlot = isHost;
    }
}
