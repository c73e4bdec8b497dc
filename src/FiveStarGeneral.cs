/*
 * Resolves collisions for this piece by tag alone, without Arbiter: it loses only to a Spy, draws
 * with another 5StarGeneral and beats every other tag.
 */
using UnityEngine;

public class FiveStarGeneral : GamePieces
{
    private void OnTriggerEnter(Collider col)
    {
        #region collision check display

        Debug.Log(col.tag + " <<collider, base>> " + gameObject.tag);

        #endregion collision check display

        switch (col.tag)
        {
            case "5StarGeneral":
                Debug.Log("Draw" + isWhite);
                Arbiter.RemoveObject(isWhite, gameObject);
                // On a draw the grid cell at CurrentX, CurrentY is also set to null, which the
                // other outcomes do not do.
                GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY] = null;
                break;

            case "Spy":
                Arbiter.RemoveObject(isWhite, gameObject);
                break;
            default:
                Debug.Log("Base wins ");
                GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY] = this;
                break;
        }
    }
}
