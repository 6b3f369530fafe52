/// <summary>
/// Analytics events; each name is sent as the event name.
/// </summary>
public enum TipusAnalytics
{
    EstilLluita,
    CategoriaArma,
    PartHitted,
    PartEnemicTallat,
    Kills
}
