/// <summary>
/// An experience grant: experienciaHabilitat points to the skill tHabilitatAfectada of the group
/// tGrupHabilitat.
/// </summary>
[System.Serializable]
public struct AdaptativeSkillParameter
{
    public TipusGrupSkill tGrupHabilitat;
    public TipusAtributsEsserViu tHabilitatAfectada;
    public int experienciaHabilitat;
}
