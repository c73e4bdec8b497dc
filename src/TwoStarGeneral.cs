using UnityEngine;

public class TwoStarGeneral : GamePieces
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Spy")
        {
            int index = Arbiter.Judge(gameObject.tag, col.tag);
            if (index < 0)
            {
                Debug.Log("Collider wins!" + index);
                Arbiter.RemoveObject(isWhite, gameObject);
            }
            else if (index > 0)
            {
                Debug.Log("Base wins " + index);
                GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY] = this;
            }
            else if (index == 0)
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
