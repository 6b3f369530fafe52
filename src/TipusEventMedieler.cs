/// <summary>
/// Events of a medieler that reach its flood power essence.
/// </summary>
public enum TipusEventMedieler
{
    RebreHit,
    DonarHit,
    Dash,
    FloodiesView,
    MeidepolysView,
    FloodSandTimeFin
}
