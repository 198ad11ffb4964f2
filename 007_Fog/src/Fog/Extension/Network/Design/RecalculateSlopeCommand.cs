/*
 * Recalculates the stored slope of pipes from their from-level, to-level and length in one edit
 * operation, and writes a new value only where it differs from the stored one. The command runs on
 * the selected pipes or, with no selection, the whole layer. One update cursor feeds each row's
 * values to the network's slope calculation. The pipe IDs it visits are collected so the object
 * group and the profile network values can be refreshed after the edit is saved. Any exception
 * aborts the edit, and the map layer is refreshed in every case.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcMapUI;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Extension;
using FOG.Graph.Controls;
using FOG.Interfaces;
using FOG.Interfaces.MapWindow;

using FOG.Extension.Properties;



namespace FOG.Extension.Network.Design
{
    /// <summary>
    /// Recalculates the slope of the pipes from their end levels and length.
    /// </summary>
    [Guid("9ED99D87-2402-4b9b-A229-5C7DC0605ADA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Network.ToolBarDesign.RecalculateSlopeCommand")]
    [ComVisible(true)]
    public sealed class RecalculateSlopeCommand : FOGMxCommand
    {
        public RecalculateSlopeCommand()
        {
            base.BitmapName = "FOG.Extension.Network.Design.res.RecalculateSlopeCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();

            // Commands in ArcMap should always use the FOG-Prefix in the m_commandName
            m_commandName = "FOGDesign_RecalculateSlopeCommand";
        }

        #region ICommand Members

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new String[] { Resources.RECALCULATE_SLOPE_COMMAND });
        }


        /// <summary>
        /// Everything from StartEditing to StopEditing runs inside one workspace edit operation, so
        /// the whole recalculation is saved or aborted as a unit.
        /// </summary>
        protected override void OnClicked()
        {
            IFogElement pipeElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFogField slopeField = pipeElement.Fields[StructureConstants.Pipes.SLOPE];
            // A missing slope field, or a negative ESRI index (the field is not in the feature
            // class), means the project has no slope column to write, so the command warns and
            // stops before starting an edit.
            if (slopeField == null || slopeField.ESRIIndex < 0)
            {
                Context.ShowWarningMessage(Resources.PROJECT_DOESNT_SUPPORT_SLOPES);
                return;
            }

            IFeatureLayer pipeLayer = pipeElement.ESRIFeatureLayer;
            FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);

            try
            {
                operation.StartEditing();

                int selectedFeatureCount = CartoUtils.GetSelectedFeatureCount(pipeLayer);

                using (ArcMapStatusBarProgressBar progressBar = new ArcMapStatusBarProgressBar(Context.Application.StatusBar))
                {
                    // The progress total is the selection size when pipes are selected, otherwise
                    // the layer's full feature count. For example, with 12 selected pipes the bar
                    // runs to 12; with none it runs to the total pipe count.
                    progressBar.Initialize(Resources.RECALCULATE_SLOPE_COMMAND + "...", (double)(selectedFeatureCount > 0 ? selectedFeatureCount : pipeElement.FeatureCount));

                    IFogField lowerEndLevelField = pipeElement.Fields[StructureConstants.Pipes.FROM_LEVEL];
                    IFogField upperEndLevelField = pipeElement.Fields[StructureConstants.Pipes.TO_LEVEL];
                    IFogField lengthField = pipeElement.Fields[StructureConstants.Pipes.LENGTH];

                    // Only the OID, both end levels, the length and the slope are requested, with
                    // an empty where clause, so no attribute condition limits the rows.
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(new string[] { 
                    pipeElement.Fields.OIDFieldName, 
                    lowerEndLevelField.ESRIName, 
                    upperEndLevelField.ESRIName, 
                    lengthField.ESRIName, 
                    slopeField.ESRIName
                }), string.Empty);

                    // Holds the pipe ID of every visited row that has one, not only the rows whose
                    // slope changes; the set later drives the object group refresh.
                    HashSet<string> changedPipeIDs = new HashSet<string>();
                    double initialLowerEndLevel, initialUpperEndLevel;
                    double pipeLength;
                    double initialPipeSlope;

                    bool optimizeSelectedFeatures = selectedFeatureCount > 0;
                    // The Optimizable cursor option is requested only when pipes are selected;
                    // otherwise the cursor is opened with no options.
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(pipeLayer, queryFilter, (optimizeSelectedFeatures ? CursorOptions.Optimizable : CursorOptions.None)))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            string pipeID = pipeElement.GetRowValue(row, StructureConstants.Pipes.PIPE_ID) as string;
                            if (pipeID != null && !changedPipeIDs.Contains(pipeID))
                                changedPipeIDs.Add(pipeID);

                            initialLowerEndLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, lowerEndLevelField.ESRIIndex));
                            initialUpperEndLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, upperEndLevelField.ESRIIndex));
                            pipeLength = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, lengthField.ESRIIndex));
                            initialPipeSlope = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, slopeField.ESRIIndex));

                            // The code treats double.MinValue as "no value". The slope stays at
                            // that marker unless both levels and the length are all present.
                            double newPipeSlope = double.MinValue;
                            if (initialLowerEndLevel != double.MinValue && double.MinValue != initialUpperEndLevel
                                    && pipeLength != double.MinValue)
                            {
                                newPipeSlope = CurrentProject.Structure.Network.CalculateSlopeInFormattedUnits(
                                        Convert.ToDouble(initialLowerEndLevel), Convert.ToDouble(initialUpperEndLevel), Convert.ToDouble(pipeLength));
                            }

                            // Exact comparison: a row is written only when the stored and computed
                            // slopes differ. A row where both are missing (both double.MinValue)
                            // is left untouched.
                            if (initialPipeSlope != newPipeSlope)
                            {
                                // The missing-value marker becomes null, so a pipe with an
                                // incomplete level or length gets its slope cleared instead of
                                // storing double.MinValue.
                                double? calculatedSlope = (newPipeSlope.IsMinValue() ? default(double?) : newPipeSlope);
                                GdbUtils.SetRowValue(row, slopeField.ESRIIndex, calculatedSlope);
                                cursor.UpdateCurrent();
                            }

                            progressBar.Step();
                        }
                    }
                    CommonUtils.ReleaseComObject(queryFilter);
                    // The edit is saved only after the cursor is disposed and the filter released.
                    // Only then are the dependent objects and profiles refreshed from the saved
                    // data.
                    operation.StopEditing(Resources.RECALCULATE_SLOPE_COMMAND);

                    pipeElement.FogObjectGroup.UpdateObjectsByFeatures(changedPipeIDs);

                    Extension.ProfileManager.ReloadProfileNetworkValues();
                }
            }
            catch
            {
                // Any failure inside the try aborts the whole edit operation and shows no message.
                operation.AbortEditing();
            }
            finally
            {
                // Runs on both success and failure, so the layer display always reflects the final
                // data state.
                Context.DefaultMapContext.Refresh(pipeLayer, true);
            }
        }

        /// <summary>
        /// The command is clickable only while the current project is being edited, because it
        /// writes through an edit operation.
        /// </summary>
        protected override Boolean IsEnabled()
        {
            return (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject);
        }
        #endregion // ICommand Members
    }
}
