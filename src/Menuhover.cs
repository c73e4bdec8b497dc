/*
 * Casts a ray each frame from this object along its forward axis, up to 1000 units; while Submit
 * is held and the ray hits an object named Button1, the PROLOGUE scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menuhover : MonoBehaviour
{
    private void Update()
    {
        RaycastHit hit;
        Ray ray = new Ray(transform.position, transform.forward);

        if (Physics.Raycast(ray, out hit, 1000f))//this will send uot a raycast
        {
            if (Input.GetButton("Submit"))
            {
                switch (hit.collider.gameObject.name)
                {
                    case "Button1":
                        SceneManager.LoadScene("PROLOGUE");
                        Debug.Log("tumama");
                        break;

                    default:
                        Debug.Log("Inocrrect");
                        break;
                }
            }
            Debug.Log("tumama");
        }
    }
}
