/*
 * Plays the UIstate timeline on Start. Every frame after that, it sets this object's Image sprite
 * to changeRank and takes UIstate from this object's PlayableDirector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;


public class UISCRIPTS : MonoBehaviour
{
    Image imagetoreplace;
    public Sprite changeRank;
    public PlayableDirector UIstate;
    public PlayableDirector EnemyTurn;
    public PlayableDirector ToggleDown;

    public enum State
    {
        Active,
        Inactive,
        ToggleDown,
    }
    // Use this for initialization
    void Start()
    {
        UIstate.Play();
    }

    // Update is called once per frame
    void Update()
    {
        imagetoreplace = gameObject.GetComponent<Image>();
        imagetoreplace.sprite = changeRank;
        // From the first frame on, this replaces the director assigned in the inspector.
        UIstate = gameObject.GetComponent<PlayableDirector>();

    }
    public void changeState(string inputstate)
    {
    }
}
