/// <summary>
/// Rarity tiers of an object, ascending; the value is the index of the tier in Magatzem.
/// </summary>
public enum TipusCategoriaObjecte
{
    Pobre,
    Obrer,
    Militar,
    Noble,
    Reial
}
