/// <summary>
/// Armour zones of the inventory, in the order the inventory browses them.
/// </summary>
public enum PosicioArmaduraInventari
{
    Cap,
    Braç,
    TroncSuperior,
    TroncInferior,
    Cama
}
