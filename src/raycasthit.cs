using UnityEngine;

public class raycasthit : MonoBehaviour {
	Animator Flaganim;
	Animator anim;
	
	void Start () {
		
	}
	
	/// <summary>
	/// Casts forward up to 1000 units and fires FLAGMOVEMENT on the Animator that is hit, if any.
	/// </summary>
	void OnTriggerStay()
	{
		
	  Ray ray = new Ray(transform.position,transform.forward);
	  RaycastHit hit;
	  
	  if (!Physics.Raycast(ray,out hit,1000))
	    return;
	  anim = hit.collider.GetComponent<Animator>();
	  if (anim != null)
	    anim.SetTrigger("FLAGMOVEMENT");

	}
	
}
