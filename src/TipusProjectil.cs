/// <summary>
/// Kinds of projectile a war machine throws.
/// </summary>
public enum TipusProjectil
{
    Generic
}
