/*
 * Maps the board point at the centre of the main camera's view to grid coordinates through the
 * static UpdateSelection.
 */
using UnityEngine;

public class RAYPOINTCAST : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {

	
	}
	
	// Update is called once per frame
	void Update ()
    {
       
        if (Input.GetButton("Fire2") && Input.touchCount > 0)
        {
            Input.GetTouch(0);
        }
	}

    public static Vector3 UpdateSelection()
    {
        Vector3 currentPosition = new Vector3();
        // Returns (-1, -1) when there is no main camera or when the 25-unit ray hits nothing.
        if (!Camera.main)
        {
            currentPosition.x = -1;
            currentPosition.y = -1;
        }
        else
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f)), out hit, 25.0f))
            {
                // The hit's x and z are truncated into the result's x and y, so a hit at (3.7, 0,
                // 5.2) gives (3, 5, 0), and -0.5 truncates to 0, not -1.
                currentPosition.x = (int)hit.point.x;
                currentPosition.y = (int)hit.point.z;
            }
            else
            {
                currentPosition.x = -1;
                currentPosition.y = -1;
            }
        }
        return currentPosition;

    }
}
