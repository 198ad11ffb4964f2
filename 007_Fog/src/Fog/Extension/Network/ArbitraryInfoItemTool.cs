/*
 * Creates or edits info items by clicking or dragging a rectangle on the map. Clicking the tool
 * starts a rectangle selection. OnStopSelect receives the finished rectangle and tells a click
 * from a drag by its size in screen pixels; OnDeactivate cancels a pending selection. A click
 * creates a new item at the rectangle's center, and a drag opens the existing items inside the
 * rectangle for editing.
 */
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.SpecificObjects.Info;

namespace Fog.Extension.Network
{
    public abstract class ArbitraryInfoItemTool : FogMxTool
    {
        //{region const}

        private const int TOLERANCE_IN_PIXELS = 5;

        //{endregion}


        protected ArbitraryInfoItemTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Network.res.ArbitraryInfoItemTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOG_Extension_Network_ArbitraryInfoItemTool";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.ARBITRARY_INFO_TOOL_CAPTION
                                                           });
        }

        protected override void OnClicked()
        {
            // Each activation builds a new rectangle selector bound to this tool.
            m_mapSelection = new FogMapSimpleSelectionByRectangle((IMxApplication) Context.Application, this);
        }


        public override bool OnDeactivate()
        {
            if (m_mapSelection != null)
            {
                // A selection still in progress is broken off and dropped, so the next activation
                // starts with a fresh selector.
                m_mapSelection.BreakSelect();
                m_mapSelection = null;
            }
            return base.OnDeactivate();
        }


        public override void OnStopSelect(IGeometry selection)
        {
            IEnvelope envelope = selection.Envelope;

            // Make point from rectangle geometry.
            IPoint pointToCreate = GeometryUtils.GetCenterPoint(selection.Envelope);
            // Calculate signed pixel distance between points under mouse cursor.
            Point startPoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(envelope.UpperLeft);
            // The corners are converted to screen pixels, so the click tolerance does not depend
            // on map scale.
            Point endpoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(envelope.LowerRight);

            // Always work through structure.
            // Never worry about broken dependencies.
            IFogElement infoLayer = CurrentProject.Structure[StructureConstants.Info.ELEMENT_NAME];

            // IsEnabled requires the Info element, so infoLayer is normally present when this
            // runs.
            var infoDataset = new InfoObjectDataset(infoLayer);

            // Example: corners at (100,200) and (103,204) differ by 3 and 4 pixels, both under 5,
            // so a new item is created; corners at (100,200) and (110,202) differ by 10 in X, so
            // existing items are edited instead. A difference of exactly 5 also counts as a drag.
            if (System.Math.Abs(startPoint.X - endpoint.X) < TOLERANCE_IN_PIXELS &&
                System.Math.Abs(startPoint.Y - endpoint.Y) < TOLERANCE_IN_PIXELS)
            {
                infoDataset.CreateNewItem(pointToCreate);
                return;
            }

            infoDataset.EditExistingItem(envelope);
        }

        protected override bool IsEnabled()
        {
            IFogStructure structure = CurrentProjectStructure;

            // Needs a structure that contains the Info element and an editing session on the
            // current project.
            return base.IsEnabled() && structure != null && structure[StructureConstants.Info.ELEMENT_NAME] != null &&
                   Extension.Editor.IsEditingCurrentProject;
        }
    }
}
