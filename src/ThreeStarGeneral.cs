/*
 * Settles collisions for a ThreeStarGeneral, and contact with a Spy tag removes it. For other
 * tags, the sign of Arbiter.Judge(own tag, other tag) decides: zero or below removes this piece,
 * and above zero keeps it and restores it to ArmyPieces at CurrentX, CurrentY.
 */
using UnityEngine;

public class ThreeStarGeneral : GamePieces
{


    private void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Spy")
        {
            int arbitrate = Arbiter.Judge(gameObject.tag, col.tag);
            if (arbitrate < 0)
            {
                Debug.Log("Collider wins!" + arbitrate);
                Arbiter.RemoveObject(isWhite, gameObject);
            }
            else if (arbitrate > 0)
            {
                Debug.Log("Base wins " + arbitrate);
                GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY] = this;
            }
            else if (arbitrate == 0)
            {
                Debug.Log("Draw");
                Arbiter.RemoveObject(isWhite, gameObject);
            }
        }
        else
        {
            Arbiter.RemoveObject(isWhite, gameObject);
        }
    }
}
