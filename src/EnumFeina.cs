/// <summary>
/// Job tiers.
/// </summary>
public enum EnumFeina
{
    Basica,
    Avançada,
    Corrupte
}
