/*
 * Assigns each inlet the ID of its nearest eligible manhole and then rebuilds the inlet-to-manhole
 * connection lines. AssignClosestManholesToInlets first shows the options dialog, which sets
 * ApplyOnSelectedOnly and OverwriteExistingAssignments. It then builds a spatial index over
 * manholes that have coupling enabled and a sewer or surface channel network type. Next it walks
 * the inlets with an update cursor and writes the nearest manhole's ID into each inlet's manhole
 * connection field. All changes happen inside one workspace edit, and errors abort the edit and
 * show their message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.ConnectionLines;

namespace CalveNia.HE7Flooding2D.AutomaticAssignment
{
    public class ManholeToInletAssigner
    {
        private readonly IFeatureClass m_manholeFeatureClass;
        private readonly IFeatureClass m_inletFeatureClass;
        private readonly IFogStructure m_Structure;
        private readonly IFogElement m_inletGroup;
        private readonly IFogElement m_manholeGroup;
        private readonly int m_manholeNameFieldIndex;
        private ApplicationContext m_appContext;

        /// <summary>
        /// Resolves the manhole and inlet elements, their feature classes and the manhole ID column
        /// index once, so the loop can read each found manhole's ID by index.
        /// </summary>
        public ManholeToInletAssigner()
        {
            m_Structure = Fog2DStructureContext.Instance.Structure;
            var manholes = StructureConstants.Manholes.ELEMENT_NAME;
            var inlets = Flooding2DStructureConstants.Inlets.ELEMENT_NAME;
            m_manholeGroup = m_Structure[manholes];
            m_inletGroup = m_Structure[inlets];
            m_manholeFeatureClass = m_manholeGroup.ESRIFeatureClass;
            m_inletFeatureClass = m_inletGroup.ESRIFeatureClass;
            // The structure field is mapped to its ESRI column name, then to that column's index
            // in the manhole feature class.
            var nameFieldName = ((IDbSetField)m_manholeGroup.Fields[StructureConstants.Manholes.MANHOLE_ID]).ESRIName;
            m_manholeNameFieldIndex = m_manholeGroup.ESRIFeatureClass.Fields.FindField(nameFieldName);
            m_appContext = Fog2DStructureContext.Instance.GetApplicationContext();
        }

        public bool ApplyOnSelectedOnly { get; set; }

        public bool OverwriteExistingAssignments { get; set; }

        public void AssignClosestManholesToInlets()
        {
            // Cancelling the dialog returns before any editing starts; the two option properties
            // are read only after OK.
            using (var dialog = new AutomaticInletToManholeAssignerForm(this))
            {
                if (dialog.ShowDialog(m_appContext.ApplicationWnd) == DialogResult.OK)
                    dialog.Close();
                else
                    return;
            }
            if (m_manholeFeatureClass == null)
                return;

            var couplingEnabled = m_manholeGroup.Fields.FindESRIName(He7StructureConstants.Manholes.COUPLING_ENABLED);
            var netwokType = m_manholeGroup.Fields.FindESRIName(He7StructureConstants.Manholes.NETWORK_TYPE);
            var fields = FOGCursor.MakeFieldsList(m_manholeGroup, true, false,
                                                  StructureConstants.Manholes.MANHOLE_ID);
            // Only manholes with a nonzero coupling flag and a network type equal to the Sewer or
            // SurfaceChannel value pass this filter, and only they go into the index, so an inlet
            // can be linked to no other manhole. With columns C and N the clause reads C <> 0 AND
            // (N = sewer value OR N = surface channel value).
            var queryFilter = GdbUtils.CreateQueryFilter(fields, string.Format("{0} <> 0 AND ({1} = {2} OR {1} = {3})",
                couplingEnabled, netwokType,
                (int) He7StructureConstants.Manholes.CouplingNetworkType.Sewer,
                (int) He7StructureConstants.Manholes.CouplingNetworkType.SurfaceChannel)
                                                         );
            var workspaceEditor = FogWorkspaceEditingOperation.Create(Fog2DStructureContext.Instance.Structure.Workspace);
            workspaceEditor.StartEditing();
            var cursor = m_manholeFeatureClass.Search(queryFilter, false);
            try
            {
                IFeatureIndex2 featureIndex = new FeatureIndexClass();
                featureIndex.FeatureClass = m_manholeFeatureClass;
                featureIndex.FeatureCursor = cursor;
                // The index extent is the union of both feature class extents, so inlets lying
                // outside the manhole extent still fall within the indexed area.
                var extent = ((IGeoDataset) m_manholeFeatureClass).Extent;
                var inletExtent = ((IGeoDataset) m_inletFeatureClass).Extent;
                extent.Union(inletExtent);
                ITrackCancel cancelTracker = new CancelTracker();
                IIndexQuery2 indexQuery = (IIndexQuery2) featureIndex;
                featureIndex.Index(cancelTracker, extent);
                // The manhole filter is done with; when overwriting, the inlet cursor below gets
                // this null filter and no attribute condition.
                queryFilter = null;
                if (!OverwriteExistingAssignments)
                {
                    // Without overwrite, only inlets whose manhole connection is null or empty
                    // text are visited, which keeps existing assignments.
                    var fieldName = m_inletGroup.Fields.FindESRIName(Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION);
                    queryFilter = GdbUtils.CreateQueryFilter(
                        FOGCursor.MakeFieldsList(m_inletGroup, true, false,
                                                 Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION),
                        String.Format("{0} IS NULL OR {0} ='' ", fieldName)
                        );

                }
                FOGCursor updateCursor;
                if (ApplyOnSelectedOnly)
                    updateCursor = FOGCursor.MakeUpdateCursor(m_inletGroup.ESRIFeatureLayer, queryFilter, CursorOptions.OnlySelected);
                else
                    updateCursor = FOGCursor.MakeUpdateCursor(m_inletGroup.ESRIFeatureLayer, queryFilter);
                IFeature feature = null;
                try
                {
                    // The progress total counts all inlets, or all selected ones, in the layer,
                    // not only those the attribute filter lets through.
                    var count = ApplyOnSelectedOnly ? m_inletGroup.SelectedFeatureCount : m_inletGroup.FeatureCount;
                    ArcMapProgressDialogProgressBar progressBar =
                        new ArcMapProgressDialogProgressBar(m_Structure.Application.hWnd);
                    progressBar.Initialize(Properties.Resources.PROGRESS_ASSIGNING_MANHOLES_TO_INLETS, count);
                    int foundIndex;
                    double distance;
                    while (updateCursor.GetNext())
                    {
                        feature = updateCursor.CurrentFeature;
                        // Reset for each inlet; -1 after the lookup means no manhole was found and
                        // the inlet row is not updated.
                        foundIndex = -1;
                        try
                        {
                            // A failure here aborts the edit, shows the message and returns; the
                            // finally blocks still dispose the update cursor and release the
                            // manhole cursor, and StopEditing is not reached.
                            indexQuery.NearestFeature(feature.Shape, out foundIndex, out distance);
                        }
                        catch (Exception ex)
                        {
                            workspaceEditor.AbortEditing();
                            Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(ex.Message);
                            progressBar.Hide();
                            return;
                        }
                        if (foundIndex >= 0)
                        {
                            // The index returns the manhole's object ID, which fetches its feature
                            // so the ID column cached in the constructor can be read.
                            var foundFeature = m_manholeFeatureClass.GetFeature(foundIndex);
                            var val = (string) foundFeature.Value[m_manholeNameFieldIndex];
                            m_inletGroup.SetRowValue((IRowBuffer) updateCursor.CurrentRow,
                                                     Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION,
                                                     val);
                            updateCursor.UpdateCurrent();
                        }
                        progressBar.Step();
                    }
                    progressBar.Hide();
                }
                finally
                {
                    if (updateCursor != null)
                        updateCursor.Dispose();
                }
                // Connection lines are rebuilt from the inlet element after the update cursor is
                // disposed, still inside the open edit, and then the connection layer is
                // refreshed.
                var builder = new He7ConnectionLineBuilder(m_Structure);
                builder.BuildForEntireSourceElement(m_inletGroup);
                builder.RefreshConnectionLayer(m_appContext);
            }
            catch (Exception ex)
            {
                workspaceEditor.AbortEditing();
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(ex.Message);
            }
            finally
            {
                CommonUtils.ReleaseComObject(cursor);
            }

            // Ends the edit under the assignment operation name.
            workspaceEditor.StopEditing(Properties.Resources.ASSIGN_INLETS_TO_MANHOLES_OPERATION);
        }

        /// <summary>
        /// True when at least one inlet is selected in the inlet layer; the dialog uses this for
        /// its default.
        /// </summary>
        public bool InletsSelectionExists
        {
            get { return CartoUtils.GetSelectedFeatureCount(m_inletGroup.ESRIFeatureLayer) > 0; }
        }
    }
}
