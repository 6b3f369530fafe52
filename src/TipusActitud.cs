/// <summary>
/// Attitudes of a creature toward its targets; in WarmUp the target focus is forced.
/// </summary>
public enum TipusActitud
{
    Agressiu,
    Passiu,
    Fugitiu,
    WarmUp
}
