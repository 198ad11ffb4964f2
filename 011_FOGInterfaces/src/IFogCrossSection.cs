namespace FOG.Interfaces
{
    /// <summary>
    /// Cross section built from a table of X and Y points.
    /// </summary>
    public interface IFogCrossSection : IFogTableBasedSpecialItem, IFogVisualSpecialObject, 
        IDistinguishable, IFogDoubleFormater, IRenamable
    {
        //new version of property Name for FOG 6
        string Name { get; }

        ICrossSectionValues TableValues { get; }
    }
}
