using Evdania.Extran.Simulation;

/// <summary>
/// Klasse zum Auslesen von Daten aus dem letzten berechneten Zeitschritt
/// </summary>
internal class BilanzZeitschrittDTO : IBilanzZeitschrittDTO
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
    public unsafe BilanzZeitschrittDTO(ExtranSimulationImpl* impl)
    {
        // Only the pointer is stored here. The object is only valid while the owning simulation
        // has not been cleared.
        this.m_Impl = impl;
    }
    #endregion
}
