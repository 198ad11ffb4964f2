/*
 * Map tool that takes a rectangle or a click from the user and passes the resulting geometry to
 * the catchment's connection-point assigned-item detector. OnClicked creates the rectangle
 * selection helper, and OnDeactivate cancels it. OnStopSelect validates the geometry, widens a
 * bare click into a small circle, and calibrates it before detection. The tool is enabled only
 * when the catchment structure supplies a detector.
 */
using System;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;

namespace Fog.Extension.Catchment
{
    public abstract class FlashConnectedObjectsTool : FogMxTool
    {

        protected FlashConnectedObjectsTool()
            : base()
        {
            CurrentCursor = System.Windows.Forms.Cursors.Cross;

            BitmapName = "Fog.Extension.Catchment.res.FlashConnectedObjectsTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Catchment_FlashConnectedObjectsTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                (ProjectTypes)(-1),
                Properties.Resources.FLASH_CONNECTED_OBJECTS_TOOL_MESSAGE);
            SetCaptionMessageTooltip((ProjectTypes)1,
                Properties.Resources.SELECT_ASSIGNED_AREA);
        }

        protected override void OnClicked()
        {
            m_mapSelection =
                new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
        }

        public override bool OnDeactivate()
        {
            if (m_mapSelection != null)
            {
                // Any unfinished selection is cancelled and the field is cleared, so the next
                // click starts a fresh helper.
                m_mapSelection.BreakSelect();
                m_mapSelection = null;
            }

            return base.OnDeactivate();
        }

        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                IConnectionPointAssignedItemDetector detector = this.CurrentProject.Structure.Catchment.ConnectionPointAssignedItemDetector;
                if (detector == null)
                {
                    return;
                }
                string message;
                // When detection is not possible, a warning is shown only if the detector gave a
                // non-empty message; otherwise the tool returns silently.
                if (!detector.CanDetect(out message))
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        Context.ShowWarningMessage(message);
                    }
                    return;
                }
                IEnvelope envelope = selection.Envelope;
                // A drag along one axis gives a zero-width or zero-height envelope, which is
                // ignored.
                if (((envelope.Width == 0) && (envelope.Height > 0)) || ((envelope.Width > 0) && (envelope.Height == 0)))
                {
                    return;
                }
                if ((envelope.Width == 0) && (envelope.Height == 0))
                {
                    // A click without a drag is buffered by the map distance spanned by 7 screen
                    // pixels. For example, if those 7 pixels span 3.5 map units, the click becomes
                    // a circle of radius 3.5 around the point.
                    double widthForSystemTolerance = Math.Abs(Context.DefaultMapContext.GetMapPointFromMouseCoord(0, 0).X -
                                                     Context.DefaultMapContext.GetMapPointFromMouseCoord(
                                                         7, 0).X);
                    selection = ((ITopologicalOperator)envelope.UpperLeft).Buffer(widthForSystemTolerance);
                }
                //для работы селекшина выделенную область переводим в пространственную систему координат модели
                GeometryUtils.Calibrate(selection,
                                                    this.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference);
                detector.Detect(selection);
            }
            catch (Exception ex)
            {
                // Errors are only traced, so a failed detection shows the user nothing.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // The detector is re-read on each check, so the tool turns off as soon as the
            // catchment structure stops providing one.
            return base.IsEnabled() && (this.CurrentProject.Structure.Catchment.ConnectionPointAssignedItemDetector != null);
        }
    }
}
