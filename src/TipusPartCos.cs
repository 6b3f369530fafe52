/// <summary>
/// Body parts that colliders stand for; Objecte marks a part that is not the body.
/// </summary>
public enum TipusPartCos
{
    Cap,
    Braç,
    TroncSuperior,
    TroncInferior,
    Cama,
    Objecte
}
