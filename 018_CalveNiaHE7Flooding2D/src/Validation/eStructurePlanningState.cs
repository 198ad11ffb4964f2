namespace CalveNia.HE7Flooding2D.Validation
{
    /// <summary>
    /// Planning states of a manhole (the stored Manholes.PLANNING_STATE value, numbered as in the
    /// Extran data: 0 unknown, 1 existing, 2 planned, 3 fictitious, 4 out of service, 5 filled) that
    /// exclude it from the coupling with the 2D surface.
    /// </summary>
    public enum eStructurePlanningState
    {
        /// <summary>Fictitious: the manhole does not exist on site.</summary>
        Closed = 3,
        OutOfService = 4,
        Filled = 5
    }
}
