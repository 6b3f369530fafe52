/// <summary>
/// Body zones an armour piece or a garment covers; each name is also the body mesh's blend shape for that zone.
/// </summary>
public enum TipusArmadura
{
    Cap,
    Braç,
    TroncSuperior,
    TroncInferior,
    Cama
}
