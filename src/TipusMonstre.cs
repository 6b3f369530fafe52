/// <summary>
/// Who controls a creature: myself is the player.
/// </summary>
public enum TipusMonstre
{
    NonPlayer,
    myself
}
