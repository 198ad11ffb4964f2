/*
 * Map tool that forwards its click, key, mouse, selection and project-change events to a manual
 * assignment handler. The handler comes from the catchment object when that object implements
 * IFogSourceAreasEngine. It is cached in m_manualAssignment on click and replaced when the current
 * project changes. Each forwarding method does nothing while the field is null. IsEnabled requires
 * editing of the current project, a connection point layer and at least one runoff area type with
 * a feature layer.
 */
using System;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    /// <summary>
    /// –јучное назначение площадей
    /// </summary>
    [Guid("30E8377E-1816-468a-A0C2-808BDC377983")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.ManualCatchmentAssignmentCommand")]
    [ComVisible(true)]
    public sealed class ManualCatchmentAssignmentCommand : FOGMxTool
    {
        public ManualCatchmentAssignmentCommand():
            base()
        {
            this.CurrentCursor = Cursors.Cross;
            this.BitmapName = "FOG.Extension.Catchment.res.ManualCatchmentAssignmentCommand.bmp";
			this.ResetCategory();
			ResetCaptionMessageTooltip();
            m_commandName = "Catchment_ManualCatchmentAssignmentCommand";
        }

		public override void ResetCaptionMessageTooltip()
        {
        	this.SetCaptionMessageTooltip(
                ProjectTypes.All, 
                FOG.Extension.Properties.Resources.MANUAL_CATCHMENT_ASSIGNMENT_COMMAND);
        	this.SetCaptionMessageTooltip(
                ProjectTypes.All, 
                FOG.Extension.Properties.Resources.MANUAL_AREA_ASSIGNMENT_COMMAND);
        }

        protected override void OnClicked()
        {
            // A catchment that is not an assignment engine makes the click do nothing.
            IFogSourceAreasEngine assignmentEngine = this.CurrentProject.Structure.Catchment as IFogSourceAreasEngine;
            if (assignmentEngine == null)
            {
                return;
            }

            // The rectangle selection calls back this tool's OnStartSelect, OnBreakSelect and
            // OnStopSelect, which pass the events on to the handler.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(this.Context.MxApplication, this);
            // The handler is fetched fresh on every click, so it always belongs to the engine of
            // the current project.
            m_manualAssignment = assignmentEngine.CustomManualAssignment;

            m_manualAssignment.OnClicked();
        }

		/// <summary>
		/// With no handler, deactivation is always allowed. Otherwise the handler's answer alone
		/// decides.
		/// </summary>
		public override bool OnDeactivate()
		{
            return m_manualAssignment == null || m_manualAssignment.OnDeactivate();
		}

        public override void OnKeyDown(int keyCode, int shift)
        {
            // The base class sees each key event before the handler does, and the same order is
            // used for key-up and mouse events.
            base.OnKeyDown(keyCode, shift);
            if (this.m_manualAssignment != null)
            {
                this.m_manualAssignment.OnKeyDown(keyCode, shift);
            }
        }

        public override void OnKeyUp(int keyCode, int shift)
        {
            base.OnKeyUp(keyCode, shift);
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnKeyUp(keyCode, shift);
            }
        }

        protected override bool IsEnabled()
        {
            // The project is checked first because every later step reads its Structure.
            ICalveNia calveNia = this.CurrentProject;
            if (calveNia == null)
            {
                return false;
            }

            IFogStructure fogStructure = calveNia.Structure;
            IFogSourceAreasEngine assignmentEngine = fogStructure.Catchment as IFogSourceAreasEngine;
            // These cheap checks run before any layer lookups: base state, an assignment engine
            // that offers a manual handler, and editing of the current project.
            if (!base.IsEnabled() || assignmentEngine == null || assignmentEngine.CustomManualAssignment == null
                || !this.Extension.Editor.IsEditingCurrentProject)
            {
                return false;
            }

            IFogElement fogConnectionPointContainer = fogStructure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            if (fogConnectionPointContainer.ESRIFeatureLayer == null)
            {
                return false;
            }

            // RunoffAreaTypes holds groupings of area types. The result is true if any area type
            // in any grouping has an element with a feature layer. For example, with two groupings
            // where only the second has one layered element, the result is true.
            return fogStructure.RunoffAreaTypes.Any(runoffSourceGrouping =>
                runoffSourceGrouping.Any(areaType => areaType.Element != null
                    && areaType.Element.ESRIFeatureLayer != null));
        }

        public override void OnStartSelect()
        {
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnStartSelect();
            }
        }

        public override void OnBreakSelect()
        {
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnBreakSelect();
            }
        }

        public override void OnStopSelect(IGeometry selection)
        {
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnStopSelect(selection);
            }
        }

        /// <summary>
        /// The handler in use is told about the change first, then replaced by the new project's
        /// handler, or by null if that catchment is not an engine. When there is no current project
        /// the method returns early and the field keeps its old value.
        /// </summary>
        protected override void OnCurrentProjectChanged()
        {
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnCurrentProjectChanged();
            }

            if (this.CurrentProject == null)
            {
                return;
            }

            IFogSourceAreasEngine assignmentEngine = this.CurrentProject.Structure.Catchment as IFogSourceAreasEngine;
            m_manualAssignment = assignmentEngine != null ? assignmentEngine.CustomManualAssignment : null;
        }

        /// <summary>
        /// Mouse events reach the base tool first and then the handler, which does the actual
        /// assignment work.
        /// </summary>
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            base.OnMouseDown(button, shift, x, y);
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnMouseDown(button, shift, x, y);
            }
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            base.OnMouseMove(button, shift, x, y);
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnMouseMove(button, shift, x, y);
            }
        }

        public override void OnMouseUp(int button, int shift, int x, int y)
        {
            base.OnMouseUp(button, shift, x, y);
            if (m_manualAssignment != null)
            {
                m_manualAssignment.OnMouseUp(button, shift, x, y);
            }
        }

        /// <summary>
        /// This handler is shared by all event methods. It is set in OnClicked and
        /// OnCurrentProjectChanged and may be null.
        /// </summary>
        private IFogManualAssignmentGui m_manualAssignment;
    }
}
