/// <summary>
/// Receives a piece summoned by the other player: its prefab index and cell.
/// </summary>
public interface IRecieveSummon
{
    void RecieveSummon(int index, int xAxis, int yAxis);
}
