using UnityEngine;

public class raycasthit : MonoBehaviour {
	Animator Flaganim;
	Animator anim;
	
	void Start () {
		
	}
	
	/// <summary>
	/// Casts forward up to 1000 units and fires FLAGMOVEMENT on the Animator that is hit.
	/// </summary>
	void OnTriggerStay()
	{
		
	  Ray ray = new Ray(transform.position,transform.forward);
	  RaycastHit hit;
	  
	  Physics.Raycast(ray,out hit,1000);
	  anim = hit.collider.GetComponent<Animator>();
	  anim.SetTrigger("FLAGMOVEMENT");

	}
	
}
