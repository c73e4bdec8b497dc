/*
 * Turns a UI button to face the main camera while the pointer is over it, and back to its starting
 * rotation when the pointer leaves. A coroutine turns it at most speed degrees per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonRotation : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public float speed;
    private Quaternion originalPos;

    void Start()
    {
        originalPos = transform.rotation;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Stopping all coroutines first keeps the enter and exit rotations from running at once on
        // the same transform.
        StopAllCoroutines();
        StartCoroutine("FaceCamera");
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopAllCoroutines();
        StartCoroutine("FaceOriginalPosition");
    }
    
    IEnumerator FaceCamera()
    {
        // Unity's Vector3 and Quaternion equality is approximate, so RotateTowards reaching the
        // target ends each loop.
        while(transform.forward != Camera.main.transform.forward)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Camera.main.transform.rotation, speed);
            yield return null;
        }
    }

    IEnumerator FaceOriginalPosition()
    {
        while (transform.rotation != originalPos)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, originalPos, speed);
            yield return null;
        }
    }

    public void OnGvrPointerHover(PointerEventData eventData)
    {
        Debug.Log("hovering");
    }
}
