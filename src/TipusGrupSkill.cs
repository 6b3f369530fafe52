/// <summary>
/// Groups of skills.
/// </summary>
public enum TipusGrupSkill
{
    Fisica,
    Laboral,
    Corrupte
}
