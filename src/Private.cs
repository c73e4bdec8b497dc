/*
 * Settles collisions with Arbiter.Judge for every collider, Spy included, playing FIGHT on contact
 * and DIE before removal on a loss or a draw.
 */
using UnityEngine;

public class Private : GamePieces
{
    private Animator anim;

    private void OnTriggerEnter(Collider col)
    {
        // The Animator is fetched on each collision rather than cached.
        anim = gameObject.GetComponent<Animator>();
        anim.Play("FIGHT");

        int arbitrate = Arbiter.Judge(gameObject.tag, col.tag);
        if (arbitrate < 0)
        {
            anim.Play("DIE");
            Debug.Log("Collider wins!" + arbitrate);
            Arbiter.RemoveObject(isWhite, gameObject);
        }
        else if (arbitrate > 0)
        {
            Debug.Log("Base wins " + arbitrate);
            GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY] = this;
        }
        else
        {
            anim.Play("DIE");
            Debug.Log("Draw");
            Arbiter.RemoveObject(isWhite, gameObject);
        }
    }
}
