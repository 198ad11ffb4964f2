using System.Collections.Generic;
using System.Linq;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.DataTransfer.Importers;

using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides methods to import <see cref="IFogStructure"/> data from other workspaces.
    /// </summary>
    public abstract class HeDefaultImporter: HeSmartImporter
    {
        #region Protected Methods

        /// <summary>
        /// Performs data import from source workspace to the structure and imports the connections afterwards.
        /// </summary>
        protected override void Import()
        {
            // Only a full replacement clears the connection data first, so other modes keep
            // existing connections.
            if (m_transferMode == ImportDataTransferMode.NewStructureReplacement)
            {
                // Importing pipes makes the existing connection points and connections out of
                // date, so both are cleared.
                if (m_sourceTables.ContainsKey(StructureConstants.Pipes.ELEMENT_NAME))
                {
                    GdbUtils.ClearFeatureClass(((IFogDataLayerSet)Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME]).ESRIFeatureClass);
                    // With catchments or connections in the source but no pipes, only the
                    // connections are cleared and the connection points stay.
                    GdbUtils.ClearTable(((IFogDataLayerSet)Structure[StructureConstants.ConnectionTable.ELEMENT_NAME]).ESRITable);
                }
                else if (Structure.Catchment.FOGCatchmentElementNames.Any(catchmentElementName => m_sourceTables.ContainsKey(catchmentElementName)) || m_sourceTables.ContainsKey(StructureConstants.ConnectionTable.ELEMENT_NAME))
                    GdbUtils.ClearTable(((IFogDataLayerSet)Structure[StructureConstants.ConnectionTable.ELEMENT_NAME]).ESRITable);
            }

            // The connection table is taken off the not-imported list so base import does not
            // report it as skipped; its content is brought in by ImportConnections.
            m_notImportedTables.Remove(StructureConstants.ConnectionTable.ELEMENT_NAME);
            base.Import();
            // Connections are imported last, after the tables they refer to have been written by
            // base import.
            ImportConnections();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HeDefaultImporter"/> class.
        /// </summary>
        /// <param name="structure">The target structure.</param>
        /// <param name="associationsFactory">The factory providing the table associations.</param>
        protected HeDefaultImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
            : base(structure, associationsFactory)
        {
        }

        #endregion
    }
}
