/*
 * Resolves a Spy's collisions. Touching a Private or another Spy removes it. Any other tag leaves
 * it standing and writes it back into its ArmyPieces cell.
 */
using UnityEngine;

public class Spy : GamePieces
{

    private void OnTriggerEnter(Collider col)
    {
        switch (col.tag)
        {
            case "Private":
                Arbiter.RemoveObject(isWhite, gameObject);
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
