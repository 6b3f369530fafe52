using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the events of a medieler (hits given and taken, dash, view changes) and keeps how many of
/// each it has received. When the sand time of the floodies view runs out, it brings the medieler back
/// to the normal view.
/// </summary>
public class FloodPowerEsenceController : MonoBehaviour
{
    private Dictionary<TipusEventMedieler, int> eventsRebuts = new Dictionary<TipusEventMedieler, int>();
    private MedielerController medCont;

    private void Awake()
    {
        medCont = GetComponent<MedielerController>();
    }

    public void ActivarEvent(TipusEventMedieler tEvent)
    {
        eventsRebuts[tEvent] = EventsRebuts(tEvent) + 1;
        if (tEvent == TipusEventMedieler.FloodSandTimeFin && medCont.IsInFloodiesView())
        {
            medCont.ActivarVisioNormal();
        }
    }

    public int EventsRebuts(TipusEventMedieler tEvent)
    {
        int n;
        eventsRebuts.TryGetValue(tEvent, out n);
        return n;
    }
}
