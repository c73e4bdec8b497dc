/*
 * Plays this object's PlayableDirector when a collider tagged Player enters the trigger and stops
 * it when one exits; Start replaces the inspector value.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Triggertimeline : MonoBehaviour {
    public PlayableDirector timeline;

    void Start () {
        timeline = GetComponent<PlayableDirector>();
	}   

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            timeline.Stop();
        }
    }
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player") {
            timeline.Play();
        }
    }

    void Update () {
		
	}
}
