/*
 * Keeps a world-space canvas floating in front of the main camera. A coroutine moves it toward a
 * point just ahead of the camera and copies the camera's rotation each frame. Pointer enter sets
 * canStop, which lets the loop end once the canvas reaches its target, and pointer exit restarts
 * following. The instance that last ran Start is exposed through the static instance property.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MovingCanvas : MonoBehaviour , IPointerEnterHandler , IPointerExitHandler {


    public static MovingCanvas instance
    {
        get; set;
    }

    public bool canStop;

	// Use this for initialization
	void Start () {
        instance = this;
        canStop = false;
    }

    void OnEnable()
    {
        canStop = false;
        transform.position = Camera.main.transform.position + Camera.main.transform.forward * 0.8f;
        StartCoroutine("FollowPlayer");
    }

    void OnDisable()
    {
        StopCoroutine("FollowPlayer");
    }

    void OnDestroy()
    {
        StopCoroutine("FollowPlayer");
    }

    IEnumerator FollowPlayer()
    {
        Vector3 camFrontPosition = Camera.main.transform.position + Camera.main.transform.forward * 0.8f;

        // Keeps running while stopping is not allowed, or until the canvas sits exactly on the
        // target; MoveTowards lands exactly on the target once it is within one step.
        while (!canStop || transform.position != camFrontPosition)
        {
            camFrontPosition = Camera.main.transform.position + Camera.main.transform.forward * 0.2f;
            // Moves at 4 units per second regardless of frame rate.
            transform.position = Vector3.MoveTowards(transform.position, camFrontPosition, 4 * Time.deltaTime);
            // RotateTowards between two equal rotations returns that rotation, so the canvas takes
            // the camera's rotation directly.
            transform.rotation = Quaternion.RotateTowards(Camera.main.transform.rotation, Camera.main.transform.rotation, 180);
            yield return null;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("nagexit");
        canStop = false;
        // Stopping before restarting keeps only one follow loop running.
        StopCoroutine("FollowPlayer");
        StartCoroutine("FollowPlayer");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("nagenter");
        canStop = true;
    }
}
