/*
 * Locates the table for an element definition in the context's workspace and accepts only a
 * FogPublicElementDefinition. A concrete element class marked external may be absent, in which
 * case its table comes back as null. Any other missing table raises FogDataInconsistencyException.
 */
using System;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Structure.Core
{
    public class OutOfProjectElementTableInitializer : IFogDataLayerInitializer
    {
        #region Implementation of IFogDataLayerInitializer
        public ITable LocateTable(IFogPublicDbSetDefinition definition, IFogDbContext structure)
        {
            FogPublicElementDefinition elementDefinition = definition as FogPublicElementDefinition;

            if (elementDefinition == null)
            {
                throw new ArgumentOutOfRangeException("definition", "FogPublicElementDefinition is expected");
            }

            var isConcreteObject = elementDefinition.ClassType == ObjectClassType.ConcreteElementClass;
            // A missed object is a concrete element class flagged IsExternal, and only for such
            // objects may the table be absent.
            var isMissedObject = isConcreteObject && elementDefinition.IsExternal;

            IWorkspace workspace = structure.Workspace;

            ITable table = GdbUtils.OpenDatasetFromWorkspaceAsTable(workspace, definition.DBName);

            if (table == null && !isMissedObject)
            {
                throw new FogDataInconsistencyException(String.Format("Can't open the table/feature class for the name '{0}'.", definition.DBName));
            }

            return table as ITable;
        }


        public IFogPublicDbSetDefinition CreateDataLayerDefinition()
        {
            return new FogPublicElementDefinition();
        }
        #endregion
    }
}
