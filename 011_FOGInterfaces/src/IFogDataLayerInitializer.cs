using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Finds the table of a database set and creates the definition object the set is described by.
    /// </summary>
    public interface IFogDataLayerInitializer
    {
        ITable LocateTable(IFogPublicDbSetDefinition definition, IFogDbContext structure);

        IFogPublicDbSetDefinition CreateDataLayerDefinition();
    }
}
