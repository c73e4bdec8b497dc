/*
 * Settles a trigger collision through Arbiter.Judge on both tags; a Spy collider removes this
 * piece outright.
 */
using UnityEngine;

public class FourStarGeneral : GamePieces
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Spy")//spy invincible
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
            else
            {
                Debug.Log("Draw");
                // Unlike a loss, a draw here removes the colliding piece, recorded under the
                // opposite team, while this piece stays.
                Arbiter.RemoveObject(!isWhite, col.gameObject);
            }
        }
        else
            Arbiter.RemoveObject(isWhite, gameObject);
    }
}
