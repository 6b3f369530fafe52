/// <summary>
/// Movement states of a medieler; Saltar is the dash state.
/// </summary>
public enum EnumEstatMoviment
{
    Idle,
    Caminar,
    Trotar,
    Correr,
    Acotxar,
    AcotxarRapid,
    LluitarEnemic,
    LluitarMedieler,
    Defensar,
    Saltar
}
