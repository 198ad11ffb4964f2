using System.Collections.Generic;

using FOG.Interfaces;
using FOG.Common;
using FOG.Project.DataTransfer;
using FOG.Project.DataTransfer.Workspaces;

using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Import workspace edit model for HE models. Handles
    /// dataset discover and initialization according to HE
    /// module needs.
    /// </summary>
    internal sealed class HeImportWorkspaceLayer : ImportedWorkspaceLayer
    {
        /// <summary>
        /// Name of the polygon class inside an acad or dxf file database
        /// </summary>
        public const string CAD_POLYGON_CLASS_NAME = "Polygon";

        /// <summary>
        /// Name of the layer field inside a Polygon class which contains values for layer names
        /// </summary>
        private const string CAD_LAYER_FIELD_NAME = "Layer";

        /// <summary>
        /// Initializes a new instance of the <see cref="HeImportWorkspaceLayer"/> class.
        /// </summary>
        /// <param name="importWorkspace">The import workspace.</param>
        public HeImportWorkspaceLayer(ImportWorkspace importWorkspace)
            : base(importWorkspace)
        {
            // The base constructor runs first, so the Workspace and ExternalFeatureClasses members
            // this call reads are assumed to be set by it.
            InitLayer(importWorkspace);
        }

        public HeImportWorkspaceLayer(ImportWorkspace importWorkspace, string datasetName)
            : base(importWorkspace, datasetName)
        {
            InitLayer(importWorkspace, datasetName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeImportWorkspaceLayer"/> class.
        /// </summary>
        /// <param name="importWorkspace">The import workspace.</param>
        /// <param name="selectedDatasets">The selected datasets.</param>
        public HeImportWorkspaceLayer(ImportWorkspace importWorkspace, IList<IDatasetName> selectedDatasets)
            : base(importWorkspace, selectedDatasets)
        {
            InitLayer(importWorkspace, selectedDatasets);
        }

        /// <summary>
        /// Gets the cad layer datasets as an enumerable dictionary where key is the layer field name
        /// and value is an instance of <see cref="IHeCadLayerDatasetInfo"/>
        /// </summary>
        public IDictionary<string, IHeCadLayerDatasetInfo> CadLayerDatasets { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance has cad layer datasets.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has cad layer datasets; otherwise, <c>false</c>.
        /// </value>
        public bool HasCadLayerDatasets
        {
            // The null check covers any read that happens before PrepareMembers has assigned the
            // dictionary.
            get { return CadLayerDatasets != null && CadLayerDatasets.Count > 0; }
        }

        /// <summary>
        /// Initializes the layer.
        /// </summary>
        /// <param name="importWorkspace">The import workspace.</param>
        /// <param name="selectedDatasets">The selected datasets.</param>
        private void InitLayer(ImportWorkspace importWorkspace, IList<IDatasetName> selectedDatasets)
        {
            PrepareMembers(importWorkspace);

            // Without a selection there is nothing to split into layers, and the empty dictionary
            // is kept.
            if (selectedDatasets == null)
                return;

            if (Workspace.WorkspaceType == ImportWorkspaceType.CadFile)
            {
                FindCadSpecificLayers();
            }
        }

        /// <summary>
        /// Initializes the layer.
        /// </summary>
        /// <param name="importWorkspace">The import workspace.</param>
        private void InitLayer(ImportWorkspace importWorkspace)
        {
            PrepareMembers(importWorkspace);

            // A folder workspace holds many files rather than one drawing, so no CAD layer scan is
            // done for it.
            if (Workspace.Workspace.Type == esriWorkspaceType.esriFileSystemWorkspace) // if folder selected, nothing else matters
                return;

            if (Workspace.WorkspaceType == ImportWorkspaceType.CadFile)
            {
                FindCadSpecificLayers();
            }
        }

        private void InitLayer(ImportWorkspace importWorkspace, string datasetName)
        {
            PrepareMembers(importWorkspace);

            // A null or empty dataset name means no dataset was chosen, so the CAD scan is
            // skipped.
            if (string.IsNullOrEmpty(datasetName))
                return;

            if (Workspace.WorkspaceType == ImportWorkspaceType.CadFile)
            {
                FindCadSpecificLayers();
            }
        }

        /// <summary>
        /// Prepares the members.
        /// </summary>
        /// <param name="importWorkspace">The import workspace.</param>
        private void PrepareMembers(ImportWorkspace importWorkspace)
        {
            // The dictionary is created fresh before any early return, so CadLayerDatasets is
            // never null after construction, even when no CAD scan runs.
            CadLayerDatasets = new Dictionary<string, IHeCadLayerDatasetInfo>();
        }

        /// <summary>
        /// Finds cad specific layers (datasets).
        /// </summary>
        private void FindCadSpecificLayers()
        {
            ImportedDataset polygon;

            // Only the "Polygon" class is scanned. When the file has no such class, or it maps to
            // null, the dictionary stays empty and HasCadLayerDatasets is false.
            if (ExternalFeatureClasses.TryGetValue(CAD_POLYGON_CLASS_NAME, out polygon) && polygon != null)
            {
                ESRI.ArcGIS.Geodatabase.IQueryFilter filter = null;

                try
                {
                    // The filter lists only the Layer field as a subfield, with an empty where
                    // clause, so every row is returned but no other attribute is fetched.
                    filter = GdbUtils.CreateQueryFilter(CAD_LAYER_FIELD_NAME, string.Empty);
                    using (FOGCursor cursor = FOGCursor.MakeSearchCursor(polygon.Data, filter, true))
                    {
                        int index = cursor.FindField(CAD_LAYER_FIELD_NAME);
                        string fieldValue;

                        foreach (ESRI.ArcGIS.Geodatabase.IRow item in cursor.Rows)
                        {
                            // Every polygon row is read and its Layer value becomes a key, so each
                            // distinct drawing layer yields exactly one dataset entry. Layer
                            // values that repeat are skipped by the key check below, and the first
                            // row seen fixes the entry.
                            fieldValue = item.get_Value(index).ToString();

                            if (!CadLayerDatasets.ContainsKey(fieldValue))
                                CadLayerDatasets.Add(fieldValue, new CadLayerDatasetInfo(
                                    CAD_POLYGON_CLASS_NAME,
                                    fieldValue,
                                    CAD_LAYER_FIELD_NAME));
                        }
                    }
                }
                finally
                {
                    // The filter is a COM object and is released even if the search or a row read
                    // throws. The cursor is disposed separately by its using block.
                    CommonUtils.ReleaseComObject(filter);
                }
            }
        }
    }
}
