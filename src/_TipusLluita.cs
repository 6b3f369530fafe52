/// <summary>
/// The data of a fighting style: the weapon id, the style name, its animator id and its combo limit.
/// </summary>
public struct _TipusLluita
{
    public int idArma;
    public string EstilLluita;
    public int idLluita;
    public int maxCombo;
}
