/// <summary>
/// Fighting styles; Punys (fists) is the default.
/// </summary>
public enum EnumTipusEstilLluita
{
    Punys,
    ArmaPesada,
    EspasaEscut,
    Llança,
    Mandoble,
    Dagues,
    Magia,
    Arc,
    Ballesta
}
