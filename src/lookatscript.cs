using UnityEngine;

public class lookatscript : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Copies only the camera's yaw, so the menu stays upright when the head tilts.
        transform.rotation = Quaternion.Euler(0, Camera.main.transform.rotation.eulerAngles.y, 0); //Menu always forward front.
    }
}
