/*
 * A single spotlight that is hidden at start, shown at a given position by SpotOn and hidden again
 * by SpotOf. It is reached through the static instance.
 */
using UnityEngine;

public class Spotlight : MonoBehaviour
{
    public static Spotlight instance { get; set; }
    private Spotlight spot;


    // Start is called before the first frame update
    void Start()
    {
        spot = this;
        spot.enabled = false;
        spot.gameObject.SetActive(false);
        instance = this;
        GetComponent<Light>().enabled = false;
    }

    public void SpotOn(Vector3 posi)
    {
        spot.gameObject.SetActive(true);
        GetComponent<Light>().transform.position = posi;
        GetComponent<Light>().enabled = true;
    }

    public void SpotOf()
    {
        spot.gameObject.SetActive(false);
        GetComponent<Light>().enabled = false;
    }

}
