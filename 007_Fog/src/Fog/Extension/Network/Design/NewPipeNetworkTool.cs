/*
 * Digitizes a chain of new manholes joined by pipes and writes them to the project network in one
 * step. OnClicked caches the manhole and pipe layers and classes. It builds a
 * MapCooperationContext holding default symbols, a vertex snapping agent on the manholes and a
 * PipeNetwork that holds the sketch in progress. Mouse moves snap the cursor to existing features
 * and to manholes already in the sketch, move the floating point and redraw. A left click submits
 * the point as a manhole, or as an intermediate pipe vertex when any shift-state flag is set.
 * Double-click or Space submits the last point, swaps new manholes that lie on existing ones for
 * references to them, moves pipe ends to match, and calls CreatePipeNetwork. Backspace undoes the
 * last point and Escape clears the sketch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fog.Extension.Impl;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using FOG.Common;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Project.Network.Construction;
using FOG.Common.ArcGisSystem;
using Fog.Extension.Properties;
using FOG.Interfaces;
using ESRI.ArcGIS.Editor;
using FOG.Extension.Network;

namespace Fog.Extension.Network.Design
{
    public abstract class NewPipeNetworkTool : FogMxTool
    {
        private IFeatureLayer m_manholesLayer;
        private IFeatureClass m_manholesClass;
        private IFeatureLayer m_pipesLayer;
        private IFeatureClass m_pipesClass;
        private FogSnappingAgent m_snappingAgent;
        private readonly FogExistingManholeSnapper m_existingManholeSnapper;
        /// <summary>
        /// Adapter handed to PipeNetwork for drawing and coordinate conversion; the mouse and key
        /// handlers return early while it is null.
        /// </summary>
        private MapCooperationContext m_mapContext;
        /// <summary>
        /// Holds the sketch: placed manholes, intermediate vertices and the floating point that
        /// follows the cursor.
        /// </summary>
        private PipeNetwork m_pipeNetwork;

        public NewPipeNetworkTool()
        {
            this.CurrentCursor = Cursors.Cross;
            this.BitmapName = "Fog.Extension.Network.Design.res.NewPipeNetworkTool.bmp";
            ResetCaptionMessageTooltip();

            this.CommandName = "FOGDesign_NewPipeNetworkTool";
            this.m_existingManholeSnapper = new FogExistingManholeSnapper();
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.None, Resources.NEW_PIPE_NETWORK_TOOL, Resources.NEW_PIPE_NETWORK_TOOL_TOOLTIP, Resources.NEW_PIPE_NETWORK_TOOL);
        }

        protected override void OnClicked()
        {
            try
            {
                this.m_manholesLayer = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
                this.m_manholesClass = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass;
                this.m_pipesLayer = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
                this.m_pipesClass = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureClass;

                this.m_mapContext = new MapCooperationContext(this.Context);

                this.m_mapContext.ManholeSymbol = GraphicalUtils.GetDefaultSymbol(this.m_manholesLayer);
                this.m_mapContext.PipeSymbol = GraphicalUtils.GetDefaultSymbol(this.m_pipesLayer);

                this.m_snappingAgent = new FogSnappingAgent(this.Context) { HitType = esriGeometryHitPartType.esriGeometryPartVertex };
                this.m_snappingAgent.InitializeSnapping(this.m_manholesClass);

                // The sketch is given the spatial references of both the pipe class and the
                // manhole class.
                this.m_pipeNetwork = new PipeNetwork(this.m_pipesClass.GetSpatialReference(), this.m_manholesClass.GetSpatialReference()) { MapContext = this.m_mapContext };
            }
            catch (Exception e)
            {
                // Failures are reported only by message, and the tool keeps whatever fields were
                // assigned before the exception.
                this.Context.ShowErrorMessage(e.Message);
            }
        }

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                IFogElement manholes = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = this.CurrentProject.Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME];

                if (manholes != null && pipes != null && manholes.IsFeatureClass && pipes.IsFeatureClass && manholes.ESRIFeatureLayer != null && pipes.ESRIFeatureLayer != null)
                    return this.Extension.Editor.IsEditingCurrentProject;
            }

            return false;
        }

        public override bool OnDeactivate()
        {
            this.Context.DefaultMapContext.UpdateScreen();

            if (this.m_snappingAgent != null)
                this.m_snappingAgent.DisposeSnapping();
            this.m_snappingAgent = null;

            if (this.m_pipeNetwork != null)
                this.m_pipeNetwork.Dispose();
            if (this.m_mapContext != null)
                this.m_mapContext.Dispose();

            this.m_manholesLayer = null;
            this.m_manholesClass = null;
            this.m_pipesLayer = null;
            this.m_pipesClass = null;
            return true;
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            try
            {
                if (this.m_mapContext == null)
                    return;

                IPoint mapPoint = this.m_mapContext.GetMapPoint(x, y);
                this.m_snappingAgent.SnapPoint(mapPoint);

                // After snapping to existing features, the point is pulled onto a manhole already
                // in the sketch if one is within tolerance; otherwise it is unchanged.
                mapPoint = SnapToExistingNewManhole(mapPoint);

                this.m_pipeNetwork.MoveFloatingPoint(mapPoint);

                this.m_pipeNetwork.DrawNetwork(this.m_mapContext);
            }
            catch (Exception)
            {
            }
        }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                if (this.m_mapContext == null)
                    return;

                // Button 1 is the left button; other buttons only trigger a redraw.
                if (button == 1)
                {
                    IPoint mapPoint = this.m_mapContext.GetMapPoint(x, y);
                    this.m_snappingAgent.SnapPoint(mapPoint);

                    // A nonzero shift mask makes the click an intermediate pipe vertex instead of
                    // a manhole.
                    this.SubmitFloatingPoint(mapPoint, shift != 0);
                }
                this.m_pipeNetwork.DrawNetwork(this.m_mapContext);
            }
            catch (Exception e)
            {
                this.Context.ShowErrorMessage(e.Message);
            }
        }

        private void SubmitFloatingPoint(IPoint mapPoint, bool isShift)
        {
            // Index of the sketch manhole within tolerance of the point, or -1 when none is close
            // or the tolerance is not positive.
            int index = FindExistingManholeIndexForSnapping(mapPoint);

            // This result decides through CanSubmitAsManholeIfLastEqualPointIs whether the point
            // may be submitted as a manhole.
            int originalIndexOfLastManholeInPipeline = FindLastCopyOfExistingManholeIndex(index);

            // The same index is reused, so the submitted point lands on that sketch manhole's
            // location instead of being searched for again.
            mapPoint = SnapToExistingNewManhole(mapPoint, index);

            this.m_pipeNetwork.MoveFloatingPoint(mapPoint);

            if (!isShift)
            {
                if (this.m_pipeNetwork.CanSubmitAsManholeIfLastEqualPointIs(originalIndexOfLastManholeInPipeline))
                    this.m_pipeNetwork.SubmitFloatingPointAsManhole(index);
            }
            else
            {
                this.m_pipeNetwork.SubmitFloatingPointAsIntermediateForFloatingPipe();
            }
        }

        public override void OnKeyDown(int keyCode, int shift)
        {
            if (this.m_mapContext == null)
                return;

            // Key codes 8, 27 and 32 are Backspace, Escape and Space; any other key is ignored and
            // causes no redraw.
            if (keyCode == 8 || keyCode == 27 || keyCode == 32)
            {
                if (keyCode == 8)
                    m_pipeNetwork.RallbackLastPoint();
                else if (keyCode == 27)
                    m_pipeNetwork.DeleteAll();
                else if (keyCode == 32)
                    OnDblClick();
                this.m_pipeNetwork.DrawNetwork(this.m_mapContext);
            }
        }

        public override void OnDblClick()
        {
            try
            {
                if (this.m_mapContext == null)
                    return;

                // Finishing is ignored until the sketch reports enough points for a path.
                if (!this.m_pipeNetwork.EnoughToCreatePath)
                    return;

                // The floating manhole's location is copied and projected to map coordinates,
                // because SubmitFloatingPoint and its snapping work on map points from
                // GetMapPoint.
                IPoint pointForLastManhole = this.m_pipeNetwork.FloatingManhole.Location.CopyAndProject(this.m_mapContext.MapSpatialReference); //copied

                this.SubmitFloatingPoint(pointForLastManhole, false);

                // If the sketch is invalid nothing is written, but it is still cleared below.
                if (this.m_pipeNetwork.IsValid)
                {
                    IList<IManholeToCreate> manholes = this.m_pipeNetwork.GetResultantManholes();
                    IEnumerable<IPipeToCreate> pipes = this.m_pipeNetwork.GetResultantPipes();

                    // Pipes are turned into a list of polylines up front so their end points can
                    // be edited before creation.
                    IList<IPolyline> pipeGeometries = pipes.Cast<IPipeToCreate>().Select(pipe => pipe.AsPolyline()).ToList();

                    //now we will check if some of the manholes snapped to existing ones, resnap it, and change the position of the pipe it connects to it
                    ResnapNewManholesToExistingOnes(manholes);
                    CorrectPipePositionsToRecentlyResnappedManholes(manholes, pipeGeometries);

                    // The layers are refreshed and the snapping cache is rebuilt only when
                    // CreatePipeNetwork reports success.
                    if (this.CurrentProject.Structure.Network.CreatePipeNetwork(new FogNewNetworkPathSource() { Manholes=manholes, PipeGeometries = pipeGeometries}))
                    {
                        if (this.m_manholesLayer != null && this.m_manholesLayer.Visible)
                            this.m_snappingAgent.UpdateSnappingCache(this.m_manholesClass);
                        this.Context.DefaultMapContext.Refresh(this.m_manholesLayer);
                        this.Context.DefaultMapContext.Refresh(this.m_pipesLayer);
                    }
                }
                // The sketch is cleared whether or not anything was created.
                this.m_pipeNetwork.DeleteAll();
            }
            catch (Exception e)
            {
                this.Context.ShowErrorMessage(e.Message);
            }
        }

        private void ResnapNewManholesToExistingOnes(IList<IManholeToCreate> manholes)
        {
            // The loop runs to the sketch's ManholeCount rather than manholes.Count, and a matched
            // entry is replaced in place by an IExistingManholeReference, which the next method
            // detects by type.
            for (int i = 0; i < this.m_pipeNetwork.ManholeCount; i++)
            {
                IManholeToCreate manhole = manholes[i];
                IPoint point = manhole.Location.CopyAndProject(this.m_mapContext.MapSpatialReference);

                IExistingManholeReference refer = FindSnappingExistingManhole(point);
                if (refer != null)
                    manholes[i] = refer;
            }
        }

        /// <summary>
        /// Pipe i is treated as running from manhole i to manhole i+1. For example, with 3 manholes
        /// and 2 pipes, a replaced manhole 0 moves only pipe 0's FromPoint, and a replaced manhole
        /// 2 moves only pipe 1's ToPoint.
        /// </summary>
        private void CorrectPipePositionsToRecentlyResnappedManholes(IList<IManholeToCreate> manholes, IList<IPolyline> pipeGeometries)
        {
            for (int i = 0; i < manholes.Count; i++)
            {
                if (manholes[i] is IExistingManholeReference)
                {
                    IExistingManholeReference manhole = (IExistingManholeReference)manholes[i];
                    if (manhole.Location != null)
                    {
                        // The existing manhole's location is projected into the pipe class's
                        // spatial reference, then calibrated against the map spatial reference.
                        IPoint point = manhole.Location.CreateCopy().Project(this.m_pipesClass);
                        point.Calibrate(this.m_mapContext.MapSpatialReference);
                        // A separate copy is made so the two neighbouring polylines do not share
                        // one point object.
                        IPoint currentPoint = point.CreateCopy();

                        // The first manhole has no incoming pipe.
                        if (i > 0)
                            pipeGeometries[i - 1].ToPoint = point;

                        // The last manhole has no outgoing pipe, since there is one fewer pipe
                        // than manholes.
                        if (i < pipeGeometries.Count)
                            pipeGeometries[i].FromPoint = currentPoint;
                    }
                }
            }
        }

        private IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint)
        {
            this.m_existingManholeSnapper.Structure = this.CurrentProject.Structure;
            // The tolerance is projected at this point, so it can differ from point to point.
            this.m_existingManholeSnapper.SnappingTolerance = this.m_snappingAgent.ProjectSnappingTolerance(currentManholePoint);
            this.m_existingManholeSnapper.MapSpatialReference = this.Context.FocusMap.SpatialReference;
            return this.m_existingManholeSnapper.FindSnappingExistingManhole(currentManholePoint);
        }

        private IPoint SnapToExistingNewManhole(IPoint point)
        {
            int index = FindExistingManholeIndexForSnapping(point);

            return SnapToExistingNewManhole(point, index);
        }

        private int FindExistingManholeIndexForSnapping(IPoint point)
        {
            // Only the copy is projected into the manhole class to compute the tolerance; the
            // original point is still passed to PipeNetwork for the search.
            IPoint mapPoint = point.CreateCopy();
            mapPoint.Project(this.m_manholesClass);
            double snappingTolerance = this.m_snappingAgent.ProjectSnappingTolerance(mapPoint);
            // A zero or negative tolerance disables snapping to sketch manholes and yields -1.
            if (snappingTolerance > 0.0)
            {
                return this.m_pipeNetwork.FindExistingManholeIndexForSnapping(point, snappingTolerance);
            }
            return -1;
        }

        private int FindLastCopyOfExistingManholeIndex(int originalIndex)
        {
            return this.m_pipeNetwork.FindLastReferenceToExistingManholeIndex(originalIndex);
        }

        private IPoint SnapToExistingNewManhole(IPoint point, int manholeIndex)
        {
            // A negative index means no sketch manhole is near, so the point is returned
            // unchanged.
            if (manholeIndex < 0)
                return point;
            return this.m_pipeNetwork.SnapToExistingManhole(point, manholeIndex);
        }
    }

    /// <summary>
    /// Adapts the application context to the interfaces PipeNetwork uses. It supplies the focus
    /// map's spatial reference and units, screen drawing, and conversion between mouse and map
    /// coordinates; the owning tool sets the two symbols.
    /// </summary>
    class MapCooperationContext : IDisposable, IMapCooperationContext, IWeakMapCooperationContext
    {
        private ApplicationContext m_appContext;

        public MapCooperationContext(ApplicationContext context)
        {
            this.m_appContext = context;
        }

        #region IMapCooperationContext Members

        public ESRI.ArcGIS.Display.ISymbol ManholeSymbol { get; set; }
        public ESRI.ArcGIS.Display.ISymbol PipeSymbol { get; set; }

        public ESRI.ArcGIS.Geometry.ISpatialReference MapSpatialReference
        {
            // Read from the focus map on each access, so it follows whatever map currently has
            // focus.
            get { return m_appContext.FocusMap.SpatialReference; }
        }

        public ESRI.ArcGIS.esriSystem.esriUnits MapUnits
        {
            get { return m_appContext.FocusMap.MapUnits; }
        }

        public void UpdateScreen()
        {
            m_appContext.DefaultMapContext.UpdateScreen();
        }

        public void DrawGeometryInActiveView(ESRI.ArcGIS.Geometry.IGeometry geometry, ESRI.ArcGIS.Display.ISymbol symbol)
        {
            m_appContext.DefaultMapContext.DrawGeometry(geometry, symbol);
        }

        public ESRI.ArcGIS.Geometry.IPoint GetMapPoint(int x, int y)
        {
            return m_appContext.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
        }

        public void GetMouseCoordFromMapPoint(ESRI.ArcGIS.Geometry.IPoint point, out int x, out int y)
        {
            System.Drawing.Point pnt = m_appContext.DefaultMapContext.GetMouseCoordFromMapPoint(point);
            x = pnt.X;
            y = pnt.Y;
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Dispose only clears the two symbols; the application context reference is kept.
        /// </summary>
        public void Dispose()
        {
            this.ManholeSymbol = null;
            this.PipeSymbol = null;
        }

        #endregion
    }

    
}
