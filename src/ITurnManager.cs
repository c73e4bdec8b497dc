/// <summary>
/// Sends this player's selections, moves and summons through the turn manager.
/// </summary>
public interface ITurnManager
{
    void SendTurnSelect(string select);
    void SendTurnMove(string move);
    void SendSummon(string summoning);
}
