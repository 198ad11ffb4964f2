namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Holds the set of curves shown in the legend.
    /// </summary>
    public interface IFOGCurveLegendSetting
    {
        ICurveSetSetting CurveSet { get; set; }
    }
}
