using System;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;

namespace Fog.Extension.Catchment
{
    /// <summary>
    /// Base class for Manual catchment assignment command
    /// </summary>
    public abstract class ManualCatchmentAssignmentCommand : FogMxTool
    {
        /// <summary>
        /// Set from the catchment engine on click and on project change; every forwarding handler
        /// below checks it for null, so events arriving before the first click or without a
        /// manual-assignment engine are dropped.
        /// </summary>
        private IFogManualAssignmentGui m_manualAssignment;

        /// <summary>
        /// Base class for Manual catchment assignment command
        /// </summary>
        protected ManualCatchmentAssignmentCommand()
        {
            CurrentCursor = System.Windows.Forms.Cursors.Cross;
            BitmapName = "Fog.Extension.Catchment.res.ManualCatchmentAssignmentCommand.bmp";

            // The caption must be set before CommandName is assigned, matching the order used by
            // the other catchment tools.
            ResetCaptionMessageTooltip();
            CommandName = "Catchment_ManualCatchmentAssignmentCommand";
        }

        /// <summary>
        /// Resets messages for current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.MANUAL_CATCHMENT_ASSIGNMENT_COMMAND);
            // Both calls target ProjectTypes.Unknown, so the second overwrites the first and the
            // area-assignment caption is the one shown.
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.MANUAL_AREA_ASSIGNMENT_COMMAND);
        }

        /// <summary>
        /// Calls when command is clicked
        /// </summary>
        protected override void OnClicked()
        {
            // Leaves the tool inert when the catchment is not a source-areas engine;
            // m_manualAssignment then keeps whatever value it had before.
            if (!(CurrentProject.Structure.Catchment is IFogSourceAreasEngine catchmentEditor))
            {
                return;
            }

            // Rectangle selection here, unlike the polygon selection used by the catchment editing
            // tools.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
            m_manualAssignment = catchmentEditor.CustomManualAssignment;
            m_manualAssignment.OnStarted();
        }

        /// <summary>
        /// Calls when tool deactivated to finish all the work
        /// </summary>
        /// <returns></returns>
        public override bool OnDeactivate()
        {
            // With no manual assignment there is nothing to finish, so deactivation is allowed;
            // otherwise the assignment GUI decides whether the tool may be left.
            return this.m_manualAssignment == null || this.m_manualAssignment.OnStoped();
        }

        /// <summary>
        /// Handles key down events
        /// </summary>
        /// <param name="keyCode">Key code</param>
        /// <param name="shift">Shift key number</param>
        public override void OnKeyDown(int keyCode, int shift)
        {
            base.OnKeyDown(keyCode, shift);

            // key press events
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnKeyDown(keyCode, shift);
            }
        }

        /// <summary>
        /// Handles key up events
        /// </summary>
        /// <param name="keyCode">Key code</param>
        /// <param name="shift">Shift key number</param>
        public override void OnKeyUp(int keyCode, int shift)
        {
            base.OnKeyUp(keyCode, shift);

            // key press events
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnKeyUp(keyCode, shift);
            }
        }

        /// <summary>
        /// Disables command if current mode is not supported this command
        /// </summary>
        /// <returns>true - if this type of project is supported; false - overwise</returns>
        protected override bool IsEnabled()
        {
            var project = this.CurrentProject;
            if (project == null)
            {
                return false;
            }

            IFogStructure structure = project.Structure;
            var sourceAreasEngine = structure.Catchment as IFogSourceAreasEngine;
            // base.IsEnabled() is checked after the cast, so a missing source-areas engine or
            // manual assignment GUI disables the tool even when the base would allow it.
            if (!base.IsEnabled() || sourceAreasEngine == null ||
                sourceAreasEngine.CustomManualAssignment == null || !this.Extension.Editor.IsEditingCurrentProject)
            {
                return false;
            }

            // The indexer lookup is assumed to return an element; only its feature layer is
            // checked for null.
            IFogElement connectionPointsElement = ((IFogDbContext<IFogElement>)structure)[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            // connection point layer must exists
            if (connectionPointsElement.ESRIFeatureLayer == null)
            {
                return false;
            }

            // Requires at least one runoff area type in any grouping with a loaded feature layer,
            // so the tool has something to assign to connection points.
            return structure.RunoffAreaTypes.Any(runoffSourceGrouping => runoffSourceGrouping.Any(
                areaType => areaType.Element != null && areaType.Element.ESRIFeatureLayer != null));
        }

        /// <summary>
        /// Calls when begin geometry selection
        /// </summary>
        public override void OnStartSelect()
        {
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnStartSelect();
            }
        }

        /// <summary>
        /// Calls when selection mode destroy all partial geometry and will not provide Selection geometry property
        /// it will be called after BreakSelect or Escape key press
        /// </summary>
        public override void OnBreakSelect()
        {
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnBreakSelect();
            }
        }

        /// <summary>
        /// Calls when selection mode finished
        /// </summary>
        /// <param name="selection">Selected geometry</param>
        public override void OnStopSelect(IGeometry selection)
        {
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnStopSelect(selection);
            }
        }

        /// <summary>
        /// Calls when current project is changed
        /// </summary>
        protected override void OnCurrentProjectChanged()
        {
            // The old assignment is notified before being replaced, so it can drop state tied to
            // the previous project.
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnCurrentProjectChanged();
            }

            // When the project is closed the previous assignment reference is kept, not cleared.
            if (CurrentProject == null)
            {
                return;
            }

            this.m_manualAssignment = (CurrentProject.Structure.Catchment as IFogSourceAreasEngine)?.CustomManualAssignment;
        }

        /// <summary>
        /// Handles mouse down events
        /// </summary>
        /// <param name="button">System.Windows.Forms.MouseButtons enumeration: Left -1, Right - 2, Middle - 4, and Double Click - 16.</param>
        /// <param name="shift">System.Windows.Forms.Keys enumeration: Shift - 1, Ctrl - 2, and Alt - 4.</param>
        /// <param name="x">Position relative to the left of the map display, in pixels.</param>
        /// <param name="y">Position relative to the top of the map display, in pixels.</param>
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            base.OnMouseDown(button, shift, x, y);

            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnMouseDown(button, shift, x, y);
            }
        }

        /// <summary>
        /// Handles mouse move events
        /// </summary>
        /// <param name="button">System.Windows.Forms.MouseButtons enumeration: Left -1, Right - 2, Middle - 4, and Double Click - 16.</param>
        /// <param name="shift">System.Windows.Forms.Keys enumeration: Shift - 1, Ctrl - 2, and Alt - 4</param>
        /// <param name="x">Position relative to the left of the map display, in pixels.</param>
        /// <param name="y">Position relative to the top of the map display, in pixels.</param>
        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            base.OnMouseMove(button, shift, x, y);

            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnMouseMove(button, shift, x, y);
            }
        }

        /// <summary>
        /// Handles mouse up events
        /// </summary>
        /// <param name="button">System.Windows.Forms.MouseButtons enumeration: Left -1, Right - 2, Middle - 4, and Double Click - 16.</param>
        /// <param name="shift">System.Windows.Forms.Keys enumeration: Shift - 1, Ctrl - 2, and Alt - 4</param>
        /// <param name="x">Position relative to the left of the map display, in pixels.</param>
        /// <param name="y">Position relative to the top of the map display, in pixels.</param>
        public override void OnMouseUp(int button, int shift, int x, int y)
        {
            base.OnMouseUp(button, shift, x, y);

            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnMouseUp(button, shift, x, y);
            }
        }
    }
}
