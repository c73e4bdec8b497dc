using UnityEngine;

public class hideifnotused : MonoBehaviour {

	private Animator anim;
	private Animator anim1;
	//add your other hide if not used things
	public GameObject Hidethisifnotused;
	private GameObject Hiddenobject;
	//Loading
	public GameObject Image;
	public GameObject Text;
	private float time = 0.0f;
	private float Currenttime;
	private float timeamount = 2.0f;
	// Use this for initialization
	void Start () {
		Hiddenobject = GameObject.Find (Hidethisifnotused.name);//add each new things that need to hide
		// Image and Text must each carry an Animator, or Update throws on every frame.
		anim = Image.GetComponent<Animator>();
		anim1 = Text.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		// Play runs every frame while held; the state names must match the Animator exactly.
		if (Input.GetButton ("Start")) {
            anim.Play("loadingcircleactivated");
            anim1.Play("loadingtextActived");
			if(time > 0.0f)
			{
				time -= Time.deltaTime;
				// Fraction of the two-second span left, e.g. time 1.0 gives 0.5.
				Currenttime = time / timeamount;
			}
		}
		else {
			time = timeamount;
            anim1.Play("loadingtextActive");
            anim.Play("loadingcircle");
		}
	}
}
