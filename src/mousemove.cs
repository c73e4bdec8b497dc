/*
 * Mouse look: Start locks the cursor and reads the starting angles, Update turns the mouse axes
 * into yaw and pitch, and Escape unlocks the cursor.
 */
using UnityEngine;

public class mousemove : MonoBehaviour {

	private float rotY;
	private float rotX;
	public float mouseSensitivity = 100f;
  
	public float clampAngle = 80f;

	void Start () {
		Vector3 rot = transform.localRotation.eulerAngles;
		rotY = rot.y;
		rotX = rot.x;
	    Cursor.lockState = CursorLockMode.Locked;
	}

	void Update ()
	{ 
		float mouseX = Input.GetAxis("Mouse X");
		float mouseY = -Input.GetAxis("Mouse Y");
 
		// Scaled by frame time, so a mouse X of 0.5 at sensitivity 100 and 0.02 s per frame adds 1
		// degree of yaw.
		rotY += mouseX * mouseSensitivity * Time.deltaTime;
        rotX += mouseY * mouseSensitivity * Time.deltaTime;
 
		// Only pitch is clamped, to plus or minus clampAngle; yaw grows without bound.
		rotX = Mathf.Clamp(rotX, -clampAngle, clampAngle);
		Quaternion localRotation = Quaternion.Euler(rotX, rotY, 0.0f);
        transform.rotation = localRotation;


		if (Input.GetKeyDown(KeyCode.Escape)){
 
			Cursor.lockState = CursorLockMode.None;
 
		}
 
	}
}
