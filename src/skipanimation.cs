using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Start and Update have empty bodies.
/// </summary>
public class skipanimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
