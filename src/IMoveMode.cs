/// <summary>
/// The AI's ways of moving a piece.
/// </summary>
public interface IMoveMode
{
    void AttackMove();
    void EscapeMove();
}
