/*
 * Swaps the view between two cameras on each Fire1 press and offers active and inactive to show or
 * hide the menu object.
 */
using UnityEngine;

public class callmenu : MonoBehaviour
{
    public GameObject menuactiveinactive;
    public GameObject Camera1;
    public GameObject Camera2;
    public GameObject cp;

    /// <summary>
    /// False while Camera1 is the view; it starts false, so the first press switches to Camera2.
    /// </summary>
    private bool toggle;

    public void active()
    {
        menuactiveinactive.SetActive(true);
    }

    public void inactive()
    {
        menuactiveinactive.SetActive(false);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (toggle == false)
            {
                Debug.Log("This is Camera 2");
                Camera2.SetActive(true);
                Camera2.GetComponent<Camera>().enabled = true;
                Camera1.GetComponent<Camera>().enabled = false;
                toggle = true;
                cp.SetActive(false);
            }
            else
            {
                Debug.Log("This is Camera 1");
                Camera2.GetComponent<Camera>().enabled = false;
                Camera1.GetComponent<Camera>().enabled = true;
                // Camera2's GameObject is switched off along with its Camera, while Camera1's
                // object is never toggled; cp is hidden in both branches.
                Camera2.SetActive(false);
                toggle = false;
                cp.SetActive(false);
            }
        }
    }
}
