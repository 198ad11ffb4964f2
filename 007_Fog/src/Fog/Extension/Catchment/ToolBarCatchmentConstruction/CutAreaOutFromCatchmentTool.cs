using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Properties;

namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Base class for cut area out from catchment tool
    /// </summary>
    public abstract class CutAreaOutFromCatchmentTool : CatchmentEditingInteractiveTool
    {
        /// <summary>
        /// Base class for cut area out from catchment tool
        /// </summary>
        protected CutAreaOutFromCatchmentTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Catchment.ToolBarCatchmentConstruction.res.CutAreaOutFromCatchmentTool.bmp";

            ResetCaptionMessageTooltip();
            CommandName = "Catchment_CutAreaOutFromCatchmentTool";
        }

        /// <summary>
        /// Resets messages for current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            string commonMessage = Resources.CUT_POLYGON_OUT_FROM_AREAS_TOOL;
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     commonMessage, Resources.CUT_POLYGON_OUT_FROM_AREAS_TOOL_TOOLTIP, commonMessage);

            SetCaptionMessageTooltip(ProjectTypes.Drainage,
                                     Resources.CUT_AREA_OUT_FROM_DEMAND_ZONES_TOOL);
        }

        /// <summary>
        /// Handles select stopping
        /// </summary>
        /// <param name="selection">Geometry selected</param>
        public override void OnStopSelect(IGeometry selection)
        {
            // CurrentProject is dereferenced without a null check, outside the try.
            FogWorkspaceEditingOperation editingOp = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
            try
            {
                editingOp.StartEditing();
                // The cutting of the drawn polygon out of areas runs inside one undoable edit
                // operation; AbortEditing reverts it on any error.
                CurrentProject.Structure.Catchment.CatchmentEditor.Cutter.CutOut(selection);
                editingOp.StopEditing(Resources.CUT_AREA_OUT);
            }
            catch (Exception exc)
            {
                editingOp.AbortEditing();
                Context.ShowErrorMessage(exc.Message + Environment.NewLine + exc);
            }
        }

        /// <summary>
        /// Calls on GUI ticks to update commands disabled/unchecked/... state
        /// </summary>
        /// <returns>true - if enabled; false - if disabled</returns>
        protected override bool IsEnabled()
        {
            if (base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject)
            {
                // Enabled by the cutter's own CanCutOut, not by CanCreateArea.
                LastEnabledState = this.CurrentProject.Structure.Catchment.CatchmentEditor.Cutter.CanCutOut;
            }
            else
            {
                LastEnabledState = false;
            }
            return LastEnabledState;
        }
    }
}
