using Evdania.Extran.Simulation;
using System;

/// <summary>
/// Zugriffsklasse für Bilanzdaten
/// </summary>
public class BilanzDTO : IBilanzDTO
{
    /// <summary>
    /// Verweis auf die interne Simulationsklasse
    /// </summary>
    private unsafe ExtranSimulationImpl* m_Impl;
    #region construction

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="impl">Pointer auf die interne Simulationsklasse</param>
    public unsafe BilanzDTO(ExtranSimulationImpl* impl)
    {
        this.m_Impl = impl;
    }
    #endregion

    /// <summary>
    /// gibt die Anzahl der Zeitschritte der letzten Simulation wieder
    /// </summary>
    /// <returns>Anzahl der Zeitschritte</returns>
    public virtual unsafe long AnzahlZeitschritte
    {
        get
        {
            // The count stored at offset 400 is one higher than the number of steps reported here,
            // hence the -1.
            long anzahl = *(int*)((nint)m_Impl + 400) - 1;
            return anzahl;
        }
    }
    /// <summary>
    /// gibt die Anzahl der Zeitschritte im Trockenwetteranteil der letzten Simulation wieder
    /// </summary>
    /// <returns>Anzahl Zeitschritte Trockenwetter</returns>
    public virtual unsafe long AnzahlTrockenwetterZeitschritte
    {
        get
        {
            // Read straight from the native state, so the value reflects the last run for as long
            // as the simulation object exists.
            long anzahl = *(int*)((nint)m_Impl + 648);
            return anzahl;
        }
    }
}
