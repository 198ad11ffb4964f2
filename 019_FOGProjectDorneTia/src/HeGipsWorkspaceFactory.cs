/*
 * Opens a CAD drawing for import together with a database workspace of the same base name in the
 * same directory, then builds import infos that take catchments from a CAD layer and connections
 * from a table in that database. Call OpenGipsWorkspaces first to get both workspace layers, then
 * pass them to GetGIPSAssociations. Database workspaces are cached by path in m_workspaceCache, so
 * reopening the same file reuses its ImportWorkspace. The nested analyzer limits recognized
 * sources to CAD drawings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;

using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geometry;


namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides functionality to create and open <see cref="IWorkspace">workspaces</see> for import
    /// </summary>
    internal sealed class HeGipsWorkspaceFactory : HeWorkspaceFactory
    {
        /// <summary>
        /// CAD layer dataset that must hold the catchments; GetGIPSAssociations throws if the
        /// drawing has no dataset under this name.
        /// </summary>
        private const string GIPS_CATCHMENT_TABLE_NAME = "GIPS_FLAECHE";
        /// <summary>
        /// Table in the database workspace that is read as the source of the connection table.
        /// </summary>
        private const string GIPS_CONNECTION_POINT_TABLE_NAME = "HaltungsGrenze";

        /// <summary>
        /// Replaces the base analyzer so that workspace detection only offers the CAD factory.
        /// </summary>
        private class HeGipsWorkspaceAnalyzer : HeWorkspaceAnalyzer
        {
            protected override Dictionary<ImportWorkspaceType, IWorkspaceFactory> GetSupportedFactories()
            {
                // The dictionary has a single entry, so only CAD drawings are recognized, and they
                // are reported as the Fog4Hystem type.
                Dictionary<ImportWorkspaceType, IWorkspaceFactory> factoryDictTmp = new Dictionary<ImportWorkspaceType, IWorkspaceFactory>
                {
                    {ImportWorkspaceType.Fog4Hystem, (IWorkspaceFactory)new CadWorkspaceFactoryClass()}
                };

                return factoryDictTmp;
            }
        }


        #region Public Methods

        /// <summary>
        /// Creates new instance of <see cref="IGxDialog"/> used to open workspace
        /// </summary>
        /// <returns>The open dialog filtered to CAD drawing datasets.</returns>
        public override IGxDialog GetOpenDialog()
        {
            IGxDialog gxDialogTmp = ImportedWorkspaceFactory.CreateMultiselectOpenDialog();
            IGxObjectFilterCollection filterColl = (IGxObjectFilterCollection)gxDialogTmp;
            filterColl.AddFilter(new GxFilterCadDrawingDatasetsClass(), false);

            return gxDialogTmp;
        }

        /// <summary>
        /// Opens the CAD workspace at <paramref name="path"/> and its companion database workspace.
        /// </summary>
        public bool OpenGipsWorkspaces(string path, out HeImportWorkspaceLayer cadWorkspace, out HeImportWorkspaceLayer mdbWorkspace)
        {
            // Both out values start as null, so every false return leaves them null.
            cadWorkspace = mdbWorkspace = null;

            // A null or empty path returns false without opening anything.
            if (!string.IsNullOrEmpty(path))
            {
                HeImportWorkspaceLayer cadWorkspaceTmp = (HeImportWorkspaceLayer)OpenWorkspaceLayer(path); ;

                // A layer without a workspace counts as a failed open and is not passed on to
                // TryOpenMDB.
                if (cadWorkspaceTmp == null || cadWorkspaceTmp.Workspace == null)
                    return false;

                // cadWorkspace is set only after the database layer has been obtained, so a caller
                // never receives a CAD layer without its companion database.
                if ((mdbWorkspace = TryOpenMDB(cadWorkspaceTmp)) == null)
                    return false;

                cadWorkspace = cadWorkspaceTmp;


                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the selected CAD workspace and its companion database workspace.
        /// </summary>
        public bool OpenGipsWorkspaces(IEnumGxObject enumGxObject, out HeImportWorkspaceLayer cadWorkspace, out HeImportWorkspaceLayer mdbWorkspace)
        {
            cadWorkspace = mdbWorkspace = null;

            // Follows the same sequence as the path overload, but for the items selected in the
            // open dialog.
            HeImportWorkspaceLayer cadWorkspaceTmp = (HeImportWorkspaceLayer)OpenWorkspaceLayer(enumGxObject);

            if (cadWorkspaceTmp == null)
                return false;

            if ((mdbWorkspace = TryOpenMDB(cadWorkspaceTmp)) == null)
                return false;

            cadWorkspace = cadWorkspaceTmp;

            return true;
        }

        /// <summary>
        /// Derives the database path from the single CAD dataset. For example, dataset net.dwg in
        /// workspace directory X becomes X\net.mdb. Instead of returning null, it throws
        /// FogImportFromWorkspaceException when the CAD layer is null, when there are zero or
        /// several datasets, when the file is missing, or when the database cannot be opened.
        /// </summary>
        private HeImportWorkspaceLayer TryOpenMDB(HeImportWorkspaceLayer cadWorkspaceTmp)
        {
            HeImportWorkspaceLayer mdbWorkspaceTmp = null;

            if (cadWorkspaceTmp != null)
            {
                // Exactly one dataset is required, because its name determines which database file
                // is opened.
                if (cadWorkspaceTmp.FeatureDatasetsNames.Count == 0)
                    throw new FogImportFromWorkspaceException(Properties.Resources.ERROR_CAD_DATASET_WAS_NOT_FOUND);

                if (cadWorkspaceTmp.FeatureDatasetsNames.Count > 1)
                    throw new FogImportFromWorkspaceException(Properties.Resources.ERROR_MORE_THAN_ONE_CAD_FILE_WERE_SELECTED);

                string mdbNameTmp = Path.GetFileNameWithoutExtension(cadWorkspaceTmp.FeatureDatasetsNames.FirstOrDefault()),
                       mdbPathTmp = Path.Combine(cadWorkspaceTmp.Workspace.WorkspaceDirectory, mdbNameTmp) + ".mdb";

                // Checks that the file exists before opening it, so the error message can name the
                // expected path.
                if (!File.Exists(mdbPathTmp))
                    throw new FogImportFromWorkspaceException(string.Format(FOG.Common.Properties.Resources.ERROR_FILE_DOES_NOT_EXIST_TEMPLATE, mdbPathTmp));

                mdbWorkspaceTmp = OpenMDBLayer(mdbPathTmp); ;

                if (mdbWorkspaceTmp == null)
                    throw new FogImportFromWorkspaceException(string.Format(Properties.Resources.ERROR_COULD_NOT_OPEN_WORKSPACE_TEMPLATE, mdbPathTmp));
            }
            else
                throw new FogImportFromWorkspaceException(Properties.Resources.ERROR_COULD_NOT_OPEN_WORKSPACE);

            return mdbWorkspaceTmp;
        }

        /// <summary>
        /// Reuses the cached ImportWorkspace for a known path and otherwise creates and caches one
        /// of type FOG5. Each call still wraps it in a new layer. An empty path returns null.
        /// </summary>
        private HeImportWorkspaceLayer OpenMDBLayer(string path)
        {
            HeImportWorkspaceLayer layerTmp = null;

            if (!string.IsNullOrEmpty(path))
            {
                ImportWorkspace importWorkspaceTmp = null;

                if (m_workspaceCache.Contains(path))
                    importWorkspaceTmp = m_workspaceCache[path];
                else
                {
                    m_workspaceCache.Add(path, importWorkspaceTmp = new ImportWorkspace(m_project, ImportWorkspaceType.FOG5, path));
                }

                // Create new layer for importWorkspace
                layerTmp = new HeImportWorkspaceLayer(importWorkspaceTmp);
            }

            return layerTmp;
        }

        /// <summary>
        /// Builds the import infos for catchments and connections from the CAD and database workspaces.
        /// </summary>
        /// <param name="cadWorkspace">The CAD workspace holding the catchments.</param>
        /// <param name="mdbWorkspace">The database workspace holding the connection points.</param>
        /// <returns>The import infos keyed by element name.</returns>
        public Dictionary<string, ICalveNiaTableImportInfo> GetGIPSAssociations(HeImportWorkspaceLayer cadWorkspace, HeImportWorkspaceLayer mdbWorkspace)
        {
            // If either workspace is null, the method returns this dictionary empty.
            Dictionary<string, ICalveNiaTableImportInfo> tableInfoDictTmp = new Dictionary<string, ICalveNiaTableImportInfo>();

            if (cadWorkspace != null && mdbWorkspace != null)
            {
                // Find catchments
                IHeCadLayerDatasetInfo catchmentLayerInfoTmp;
                // Catchments are looked up by the fixed layer name in the CAD datasets, not by the
                // table name.
                if (!cadWorkspace.CadLayerDatasets.TryGetValue(GIPS_CATCHMENT_TABLE_NAME, out catchmentLayerInfoTmp))
                    throw new FogImportFromWorkspaceException(Properties.Resources.ERROR_CAD_FILE_DOES_NOT_CONTAIN_CATCHMENTS);

                // Get catchment source layer
                ITable catchmentSourceTableTmp = cadWorkspace.TryGetTable(catchmentLayerInfoTmp.TableName);

                // Find connection point table
                ITable connectionPointTableTmp = mdbWorkspace.TryGetTable(GIPS_CONNECTION_POINT_TABLE_NAME);

                // Missing connection data stops the import, since the connection info below cannot
                // be built without it.
                if (connectionPointTableTmp == null)
                    throw new FogImportFromWorkspaceException(Properties.Resources.ERROR_CONNECTIONS_COULD_NOT_BE_FOUND);

                // Create field mapping
                Dictionary<string, string> fieldMappingsTmp = new Dictionary<string, string>();
                // Takes the connection table rules from the CAD workspace's rules and lets
                // MapFields fill fieldMappingsTmp from the columns of the database table.
                TableAssociations tableAssTmp = (TableAssociations)cadWorkspace.Workspace.Rules[StructureConstants.ConnectionTable.ELEMENT_NAME];
                tableAssTmp.MapFields(connectionPointTableTmp, fieldMappingsTmp);

                // Catchments get an empty field mapping, plus the layer field name and layer name
                // from the CAD dataset info. Connections get the mapping built above.
                tableInfoDictTmp.Add(StructureConstants.Catchments.ELEMENT_NAME, new ImportInfo(m_project.Structure[StructureConstants.Catchments.ELEMENT_NAME], catchmentSourceTableTmp, new Dictionary<string, string>(), catchmentLayerInfoTmp.LayerFieldName, catchmentLayerInfoTmp.LayerName, null));
                tableInfoDictTmp.Add(StructureConstants.ConnectionTable.ELEMENT_NAME, new ImportInfo(m_project.Structure[StructureConstants.ConnectionTable.ELEMENT_NAME], connectionPointTableTmp, fieldMappingsTmp));
            }

            return tableInfoDictTmp;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HeGipsWorkspaceFactory"/> class.
        /// </summary>
        /// <param name="project">The project to import into.</param>
        public HeGipsWorkspaceFactory(ICalveNia project) : base(project)
        {
            // Must run in the constructor so that any workspace opened through this factory is
            // analyzed as a CAD source.
            m_workspaceAnalyzer = new HeGipsWorkspaceAnalyzer();
        }

        #endregion
    }
}
