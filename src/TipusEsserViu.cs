/// <summary>
/// Kinds of living being.
/// </summary>
public enum TipusEsserViu
{
    Medieler,
    Animal,
    Monstre
}
