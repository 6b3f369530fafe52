/// <summary>
/// Kinds of weapon impact; the first one cuts and may dismember.
/// </summary>
public enum TipusImpacte
{
    Tall
}
