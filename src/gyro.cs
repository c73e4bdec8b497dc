/*
 * Only holds a Camera set in the inspector; Start is empty.
 */
using UnityEngine;

public class gyro : MonoBehaviour {
    public Camera cameraContainer;
    void Start () {
		
	}
}
