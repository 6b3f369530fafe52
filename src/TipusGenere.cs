/// <summary>
/// Genders of a character's skin.
/// </summary>
public enum TipusGenere
{
    Generic
}
