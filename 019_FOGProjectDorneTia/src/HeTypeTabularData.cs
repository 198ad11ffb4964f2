namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Type codes of the HystemExtran tabular data (curves), stored with each table; Undefined is
    /// the type of new tabular data.
    /// </summary>
    public enum HeTypeTabularData : short
    {
        Undefined = 0,
        FogCapacityCurveQH = 1,
        FogCapacityCurveQdH = 2,
        FogPumpAccelerationCurve = 3,
        FogRegulationQmaxH = 4,
        FogRegulationQmaxdH = 5,
        FogQHRelation = 6,
        FogValueRatingCurve = 7,
        FogTimeAreaCurve = 8,
        FogRemovalEfficiency = 9,
        FogBasinGeometry = 10
    }
}
