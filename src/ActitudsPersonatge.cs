/// <summary>
/// Attitudes named by the character's state, as values of TipusActitud.
/// </summary>
public static class ActitudsPersonatge
{
    public const TipusActitud WarmUp = TipusActitud.WarmUp;
}
