/*
 * Map tool that turns a dragged rectangle or a single click into a geometry and passes it to the
 * catchment's connection point assigned-item detector. A click on the tool starts a rectangle
 * selection that calls back OnStopSelect. Deactivation breaks any selection still in progress.
 * Before detection, a plain click is widened into a small circle and the geometry is calibrated to
 * the manholes element's spatial reference.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [Guid("9C31C984-6ED5-47b5-9A71-437A771DD5C5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.FlashConnectedObjectsTool")]
    [ComVisible(true)]
    public sealed class FlashConnectedObjectsTool : FOGMxTool
    {
        public FlashConnectedObjectsTool()
            : base()
        {
            this.CurrentCursor = Cursors.Cross;
            this.BitmapName = "FOG.Extension.Catchment.res.FlashConnectedObjectsTool.bmp";
			this.ResetCategory();
			ResetCaptionMessageTooltip();
            m_commandName = "Catchment_FlashConnectedObjectsTool";
        }

		public override void ResetCaptionMessageTooltip()
        {
        	this.SetCaptionMessageTooltip(
                ProjectTypes.All, 
                Properties.Resources.FLASH_CONNECTED_OBJECTS_TOOL_MESSAGE);
        	// Supply projects register a different caption, about selecting the assigned area.
        	this.SetCaptionMessageTooltip(
                ProjectTypes.Supply, 
                Properties.Resources.SELECT_ASSIGNED_AREA);
        }

        protected override void OnClicked()
        {
            // The selection object gets this tool as its callback target, and each click on the
            // tool replaces it with a new one.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(this.Context.MxApplication, this);
        }

		public override bool OnDeactivate()
		{
			// A pending selection is broken and dropped, so no OnStopSelect arrives after the tool
			// is switched off.
			if (m_mapSelection != null)
			{
				m_mapSelection.BreakSelect();
				m_mapSelection = null;
			}
			return base.OnDeactivate();
		}

        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                IConnectionPointAssignedItemDetector connectionPointAssignedItemDetector =
                    this.CurrentProject.Structure.Catchment.ConnectionPointAssignedItemDetector;
                // With no detector there is nothing to do, so the method returns silently.
                if (connectionPointAssignedItemDetector == null)
                {
                    return;
                }

                string detectingMessage;
                // CanDetect may explain why detection is not possible now. The warning is shown
                // only when that text is non-empty.
                if (!connectionPointAssignedItemDetector.CanDetect(out detectingMessage))
                {
                    if (!string.IsNullOrEmpty(detectingMessage))
                    {
                        this.Context.ShowWarningMessage(detectingMessage);
                    }
                    return;
                }

                IEnvelope selectedRectEnvelope = selection.Envelope;
                // An envelope with zero width but some height, or the reverse, is a line rather
                // than a rectangle or a point, and is ignored.
                if ((selectedRectEnvelope.Width == 0 && selectedRectEnvelope.Height > 0)
                    || (selectedRectEnvelope.Width > 0 && selectedRectEnvelope.Height == 0))
                {
                    return;
                }

                // обработка случая, когда просто кликнули по экрану
                if (selectedRectEnvelope.Width == 0 && selectedRectEnvelope.Height == 0)
                {
                    // Size is the map distance covered by 7 screen pixels horizontally. For
                    // example, if pixel 0 maps to X=100.0 and pixel 7 to X=103.5, the click
                    // becomes a circle of radius 3.5 around the click point. UpperLeft is that
                    // point because the envelope has no extent.
                    Double size = Math.Abs(this.Context.DefaultMapContext.GetMapPointFromMouseCoord(0, 0).X
                        - this.Context.DefaultMapContext.GetMapPointFromMouseCoord(7, 0).X);
                    selection = ((ITopologicalOperator)selection.Envelope.UpperLeft).Buffer(size);  
                }

                // The geometry is aligned with the manholes element's spatial reference before the
                // detector receives it.
                GeometryUtils.Calibrate(
                    selection,
                    this.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference);
                connectionPointAssignedItemDetector.Detect(selection);
            }
            catch (Exception ex)
            {
                // Failures are only written to the trace output; the user sees no message.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The tool is usable only while the catchment provides a detector, the same object
        /// OnStopSelect needs.
        /// </summary>
        protected override bool IsEnabled()
        {
            return base.IsEnabled() 
                && this.CurrentProject.Structure.Catchment.ConnectionPointAssignedItemDetector != null;
        }
    }
}
