/*
 * Abstract base for the tool that draws a new catchment area. Finishing a polygon projects and
 * simplifies the geometry against the spatial reference of the selected runoff area type's
 * element, then creates the area inside a workspace edit operation and refreshes that type's
 * layer. Any exception aborts the operation and is shown with its message and full details.
 * IsEnabled routes its result through LastEnabledState, so losing CanCreateArea or the project
 * editing session deactivates the tool.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Properties;

namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Base class for create catchment tool
    /// </summary>
    public abstract class CreateCatchmentTool : CatchmentEditingInteractiveTool
    {
        /// <summary>
        /// Base class for create catchment tool
        /// </summary>
        protected CreateCatchmentTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Catchment.ToolBarCatchmentConstruction.res.CreateCatchmentTool.bmp";

            ResetCaptionMessageTooltip();
            CommandName = "Catchment_CreateCatchmentTool";
        }

        /// <summary>
        /// Resets messages for current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // The Unknown project type entry supplies the default caption, tooltip and message;
            // Drainage projects get their own caption.
            string commonMessage = Resources.CREATE_AREA;
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     commonMessage, Resources.CREATE_AREA_TOOLTIP, commonMessage);

            SetCaptionMessageTooltip(ProjectTypes.Drainage,
                                     Resources.CREATE_NEW_DEMAND_ZONE_CAPTION);
        }

        /// <summary>
        /// Calls when selection stops
        /// </summary>
        public override void OnStopSelect(IGeometry selection)
        {
            // Created before the try so the catch block can abort it.
            FogWorkspaceEditingOperation editingOp = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
            try
            {
                if (CurrentProject == null)
                {
                    return;
                }

                IFogElement selectedType = CurrentProject.Structure.RunoffAreaTypes.SelectedItem.Element;
                // The drawn geometry is brought into the selected type's spatial reference and
                // simplified before editing starts, so the new area is stored in that feature
                // class's coordinates.
                GeometryUtils.Calibrate(selection, selectedType.ESRISpatialReference);
                GeometryUtils.Project(selection, selectedType.ESRISpatialReference);
                GeometryUtils.Simplify(selection, true);

                editingOp.StartEditing();
                CurrentProject.Structure.Catchment.CreateNewAreaFromUi(selection);
                editingOp.StopEditing(Resources.CREATE_AREA);
                // Redraws only the selected type's layer so the new area appears.
                this.Context.DefaultMapContext.Refresh(selectedType.ESRIFeatureLayer);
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
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            if (base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject)
            {
                // Assigning through LastEnabledState deactivates the tool when CanCreateArea turns
                // false.
                LastEnabledState = this.CurrentProject.Structure.Catchment.CanCreateArea;
            }
            else
            {
                LastEnabledState = false;
            }
            return LastEnabledState;
        }
    }
}
