/*
 * Rotates the object from mouse motion each frame, keeping roll at zero.
 */
using UnityEngine;

namespace CurvedVRKeyboard
{
	public class MouseCam : MonoBehaviour 
	{
		private float yaw = 0.0f;
		private float pitch = 0.0f;
		public float speedH = 2.5f;
		public float speedV = 2.5f;
		
		private void Start()
		{
			// Pitch starts at zero, so any starting tilt is dropped on the first frame.
			yaw = transform.rotation.eulerAngles.y;
		}
		
		private void Update()
		{
				yaw += speedH * Input.GetAxis("Mouse X");
				pitch -= speedV * Input.GetAxis("Mouse Y");
			transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
		}
	}
}
