/*
 * Opens a data layer's table by its DBName from the context's workspace and raises
 * FogDataInconsistencyException when the table cannot be opened. It also creates plain
 * FogPublicDbSetDefinition instances for such layers.
 */
using System;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Structure.Core
{
    internal class ExternalDataLayerTableInitializer : IFogDataLayerInitializer
    {
        public ITable LocateTable(IFogPublicDbSetDefinition definition, IFogDbContext structure)
        {
            IWorkspace workspace = structure.Workspace;

            ITable table = GdbUtils.OpenDatasetFromWorkspaceAsTable(workspace, definition.DBName);
            if (table == null)
            {
                throw new FogDataInconsistencyException(String.Format("Can.t open the table/feature class for the name '{0}'.", definition.DBName));
            }

            return table as ITable;
        }


        public IFogPublicDbSetDefinition CreateDataLayerDefinition()
        {
            return new FogPublicDbSetDefinition();
        }
    }
}
