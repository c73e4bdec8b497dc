/*
 * Spawns a Resources prefab near the camera. On an A-button press it raycasts from the view centre
 * onto the board layers and logs the hit's x and z, or -1 for both on a miss.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ImageScript : MonoBehaviour , IAButtonDown{

    // Use this for initialization
    void Start () {
	
	}

    public void Connect()
    {
        // Vector3.forward is the world z axis, so the cube lands 3 units along world z from the
        // camera, whichever way the camera faces.
        Vector3 c = Camera.main.transform.position + (Vector3.forward * 3f);

        GameObject.Instantiate(Resources.Load("Cube"), c, Quaternion.identity);
    }

    public void OnAButtonDown(PointerEventData pointerData)
    {
        Vector3 vec = Vector3.zero;
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f));

        RaycastHit rh;

        if (Physics.Raycast(ray, out rh, Mathf.Infinity, LayerMask.GetMask("BoardPlane", "Plane")))
        {
            vec.x = rh.point.x;
            vec.z = rh.point.z;
        }
        else
        {
            vec.x = -1;
            vec.z = -1;
        }

        Debug.Log(vec);
    }

}
