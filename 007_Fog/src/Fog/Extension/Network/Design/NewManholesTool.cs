/*
 * Places standalone manholes one click at a time while the project's manhole element is being
 * edited. OnClicked caches the manhole layer and class, a default drawing symbol and a
 * vertex-snapping agent. OnMouseMove snaps the cursor and draws a preview symbol. OnMouseDown
 * snaps the point, ignores the click if an existing manhole lies within tolerance, and otherwise
 * asks the network to create a manhole there. OnDeactivate disposes the snapping agent and clears
 * the cached state, so the mouse handlers depend on OnClicked having run first.
 */
using System;
using Fog.Extension.Impl;
using FOG.Common.ArcGisSystem;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using FOG.Project.Network.Construction;
using Fog.Extension.Properties;
using FOG.Interfaces;
using ESRI.ArcGIS.Editor;
using FOG.Extension.Network;
using System.Windows.Forms;

namespace Fog.Extension.Network.Design
{
    public abstract class NewManholesTool : FogMxTool
    {
        private IFeatureLayer m_manholesLayer;
        private IFeatureClass m_manholesClass;
        private ISymbol m_symbolNewManhole;
        private FogSnappingAgent m_snappingAgent;
        /// <summary>
        /// Created once and reused for every click; its structure, tolerance and map spatial
        /// reference are set again before each search in FindSnappingExistingManhole.
        /// </summary>
        private readonly FogExistingManholeSnapper m_existingManholeSnapper;

        public NewManholesTool()
        {
            this.CurrentCursor = Cursors.Cross;
            this.BitmapName = "Fog.Extension.Network.Design.res.NewManholesTool.bmp";
            ResetCaptionMessageTooltip();

            this.CommandName = "FOGDesign_NewManholesTool";
            this.m_existingManholeSnapper = new FogExistingManholeSnapper();
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.None, Resources.NEW_MANHOLES_TOOL, Resources.NEW_MANHOLES_TOOL_TOOLTIP, Resources.NEW_MANHOLES_TOOL);
        }

        protected override void OnClicked()
        {
            this.m_manholesLayer = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
            this.m_manholesClass = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass;
            // With the vertex hit type, snapping targets the vertices of features in the manhole
            // class passed to InitializeSnapping.
            this.m_snappingAgent = new FogSnappingAgent(this.Context) { HitType = esriGeometryHitPartType.esriGeometryPartVertex };
            this.m_snappingAgent.InitializeSnapping(this.m_manholesClass);

            this.m_symbolNewManhole = GraphicalUtils.GetDefaultSymbol(m_manholesLayer);
        }

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                IFogElement manholes = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME];

                // The tool is enabled only when the manholes element exists, is a feature class
                // with a layer, and the editor is editing the current project.
                if (manholes != null && manholes.IsFeatureClass && manholes.ESRIFeatureLayer != null)
                    return this.Extension.Editor.IsEditingCurrentProject;
            }

            return false;
        }

        public override bool OnDeactivate()
        {
            // Repaints the view before the cached state is dropped; OnMouseMove uses the same call
            // to clear the previous preview before drawing the next one.
            this.Context.DefaultMapContext.UpdateScreen();

            if (this.m_snappingAgent != null)
                this.m_snappingAgent.DisposeSnapping();
            this.m_snappingAgent = null;
            this.m_manholesLayer = null;
            this.m_manholesClass = null;
            this.m_symbolNewManhole = null;
            return true;
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            IPoint mapPoint = this.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            // The return of SnapPoint is not used, and the same mapPoint object is drawn next, so
            // any snapping has to act on that object directly.
            this.m_snappingAgent.SnapPoint(mapPoint);
            this.Context.DefaultMapContext.UpdateScreen();
            this.Context.DefaultMapContext.DrawGeometry(mapPoint, this.m_symbolNewManhole);
        }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                IPoint mapPoint = this.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                this.m_snappingAgent.SnapPoint(mapPoint);
                // The tolerance for this check is projected from the snapping agent at the clicked
                // point.
                IExistingManholeReference snappingManhole = FindSnappingExistingManhole(mapPoint);
                if (snappingManhole != null)   //don't draw new manhole at the same location as the existing one
                    return;

                this.Context.DefaultMapContext.UpdateScreen();
                // The map point is copied before projecting into the manhole class's spatial
                // reference, so mapPoint keeps map coordinates for the Calibrate call that
                // follows.
                IPoint point = mapPoint.CreateCopy().Project(this.m_manholesClass);
                point.Calibrate(mapPoint.SpatialReference);
                this.CurrentProject.Structure.Network.CreateSeparateManhole(new FogNewManholeSource() { ManholeToCreate = new NewManholeToCreate(point) });

                // The snapping cache is rebuilt only while the layer is visible, so later clicks
                // can snap to the manhole just created.
                if (this.m_manholesLayer != null && this.m_manholesLayer.Visible)
                    this.m_snappingAgent.UpdateSnappingCache(this.m_manholesClass);
                this.Context.DefaultMapContext.Refresh(this.m_manholesLayer);
            }
            catch (Exception e)
            {
                // Any failure is reported with the full exception text, which includes the stack
                // trace, and is not rethrown.
                this.Context.ShowErrorMessage(e.ToString());
            }
        }

        private IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint)
        {
            this.m_existingManholeSnapper.Structure = this.CurrentProject.Structure;
            // The tolerance is recomputed for each point because ProjectSnappingTolerance takes
            // the point as input.
            this.m_existingManholeSnapper.SnappingTolerance = this.m_snappingAgent.ProjectSnappingTolerance(currentManholePoint);
            this.m_existingManholeSnapper.MapSpatialReference = this.Context.FocusMap.SpatialReference;
            return this.m_existingManholeSnapper.FindSnappingExistingManhole(currentManholePoint);
        }
    }
}
