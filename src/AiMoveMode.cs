/*
 * Chooses and plays the computer opponent's moves. Each move method picks a random piece from
 * AiPlayer.Instance.ActiveList, gets a grid of allowed squares from that piece's board cell,
 * numbers the allowed squares from 1 in the inherited moveDictionary, then selects the piece and
 * moves it through the board manager. AttackMove and EscapeMove fall back to NormalMove when their
 * grid has no allowed square.
 */
using System.Linq;
using UnityEngine;

public class AiMoveMode : AiPlayer, IMoveMode
{
    public bool[,] AllowedMoves { get; set; }
    private bool _isValid;
    private GameObject _selectedObject;

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be drawn.
    /// An empty list gives Range(0,0), which returns 0, and the indexing then throws.
    /// </summary>
    protected void PickPiece() => _selectedObject = AiPlayer.Instance.ActiveList[Random.Range(0, AiPlayer.Instance.ActiveList.Count)];

    public void AttackMove()
    {
        PickPiece();
        moveDictionary = new MyDictionary();
        AllowedMoves = Manager.ArmyPieces[(int)_selectedObject.transform.position.x, (int)_selectedObject.transform.position.z].AttackMoves();
        // Keys rise by one for each allowed square in the scan order below, so they run from 1 to
        // Count with no gaps.
        int counter = 1;
        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 9; i++)
            {
                if (AllowedMoves[i, j] == true)
                {
                    moveDictionary.Add(counter, i, j);
                    _isValid = true;
                    counter++;
                }
            }
        }

        if (_isValid == true)
        {
            // With 3 allowed squares the keys are 1, 2 and 3, and Range(1,4) returns one of them
            // because the maximum is excluded.
            int randomMove = Random.Range(1, moveDictionary.Count + 1);
            AISelectPiece();
            AIMovePiece(moveDictionary[randomMove].ValueX, moveDictionary[randomMove].ValueY);
        }
        else
        {
            NormalMove();
        }
        _isValid = false;
        counter = 0;
        moveDictionary.Clear();
    }
    public void EscapeMove()
    {
        PickPiece();
        moveDictionary = new MyDictionary();
        AllowedMoves = Manager.ArmyPieces[(int)_selectedObject.transform.position.x, (int)_selectedObject.transform.position.z].EscapeMoves();

        int x = (int)_selectedObject.transform.position.x;
        // The retreat target is one step lower in z on the same x, kept at 1 or more. A piece at
        // z=5 aims for 4, and one at z=1 or z=0 aims for 1.
        int y = (int)_selectedObject.transform.position.z - 1 >= 1 ? (int)_selectedObject.transform.position.z - 1 : 1;
        Debug.Log(y);
        int counter = 1;

        for (int j = 0; j < 8; j++) //col
        {
            for (int i = 0; i < 9; i++) //x/row
            {
                if (AllowedMoves[i, j] == true)
                {
                    Debug.Log("row" + i + ", col" + j);
                    moveDictionary.Add(counter, i, j);
                    _isValid = true;
                    counter++;
                }
            }
        }

        if (_isValid == true)
        {
            // The retreat square is taken whenever the escape grid allows it. Only otherwise is a
            // random allowed square drawn.
            if (AllowedMoves[x, y] == true)
            {
                AISelectPiece();
                AIMovePiece(x, y);
            }

            else
            {
                int randomMove = Random.Range(1, moveDictionary.Count + 1);
                AISelectPiece();
                AIMovePiece(moveDictionary[randomMove].ValueX, moveDictionary[randomMove].ValueY);
            }
        }
        else
        {
            NormalMove();
        }
        _isValid = false;
        counter = 0;
        moveDictionary.Clear();
    }
    public void NormalMove()
    {
        Debug.Log("Normal Move");
        PickPiece();

        moveDictionary = new MyDictionary();
        AllowedMoves = Manager.ArmyPieces[(int)_selectedObject.transform.position.x, (int)_selectedObject.transform.position.z].PossibleMoves();
        int counter = 1;
        for (int j = 0; j < 8; j++) //col
        {
            for (int i = 0; i < 9; i++) //x/row
            {
                if (AllowedMoves[i, j] == true)
                {
                    moveDictionary.Add(counter, i, j);
                    _isValid = true;
                    counter++;
                }
            }
        }

        if (_isValid == true)
        {
            int randomMove = Random.Range(1, moveDictionary.Count + 1);
            AISelectPiece();
            AIMovePiece(moveDictionary[randomMove].ValueX, moveDictionary[randomMove].ValueY);
        }
        else if (AiPlayer.Instance.ActiveList.Any(piece => Manager.ArmyPieces[(int)piece.transform.position.x, (int)piece.transform.position.z].PossibleMoves().Cast<bool>().Contains(true)))
        {
            // This runs when the chosen piece has no move but Cast<bool>() finds a true in some
            // active piece's flattened grid. Another random piece is then tried. If no piece can
            // move, the method does nothing.
            NormalMove();
        }
        _isValid = false;
        counter = 0;
        moveDictionary.Clear();
    }



    private void AISelectPiece() => Manager.SelectPiece((int)_selectedObject.transform.position.x, (int)_selectedObject.transform.position.z, isTeamWhite);
    private void AIMovePiece(int x, int y) => Manager.MovePiece(x, y, isTeamWhite);

}
