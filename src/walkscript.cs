using UnityEngine;

public class walkscript : MonoBehaviour
{
    public float speed = 2f;

    void Update()
    {
        // The joystick moves the player the way the head faces, kept on the ground plane.
        Vector3 move = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * InputComponents.MainJoystick();
        transform.position += move * speed * Time.deltaTime;
    }
}
