/*
 * Interactive map tool that inserts a new manhole on a pipe and splits that pipe at the manhole.
 * While the mouse moves, the cursor snaps to pipe boundaries and shows a preview of the default
 * manhole symbol. A click at a snapped point first checks that no pipe end lies within one meter.
 * If none does, it creates the manhole and splits the pipe under it inside a single edit
 * operation. The elements, symbol and snapping agent are set up when the tool is clicked and
 * released on deactivation, and the mouse handlers rely on that order.
 */
using System;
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
    /// InsertNewManholeAndSplitPipeTool
    /// </summary>
    [Guid("0A940FDE-314F-4909-B03B-905A8A9440D8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Network.SplitPipeByNewManholeTool")]
    [ComVisible(true)]
    public sealed class SplitPipeByNewManholeTool : FOGMxTool
    {
        /// <summary>
        /// Radius in meters around the click point in which any pipe end point blocks the insert.
        /// </summary>
        private const double MIN_VALID_END_POINT_DISTANCE = 1.0;
        /// <summary>
        /// The four fields below are set in OnClicked and cleared in OnDeactivate. The mouse
        /// handlers dereference them, so they assume OnClicked has already run.
        /// </summary>
        private ESRI.ArcGIS.Display.ISymbol m_defaultManholeSymbol;
        private IFogElement m_manholeElement;
        private IFogElement m_pipeElement;

        private FogSnappingAgent m_pipeSnappingAgent;

        public SplitPipeByNewManholeTool()
        {
            CurrentCursor = Cursors.Cross;
            base.BitmapName = "FOG.Extension.Network.Design.res.SplitPipeByNewManholeTool.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();

            // Tools in ArcMap should always use the FOG-Prefix in the m_commandName
            m_commandName = "FOGDesign_SplitPipeByNewManholeTool";
        }


        #region ITool members

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new string[] { Resources.INSERT_NEW_MANHOLE_AND_SPLIT_PIPE_TOOLTIP });
        }


        /// <summary>
        /// Besides the editing state, both the manhole and the pipe elements must exist with a
        /// feature class and a feature layer, because the tool reads all of them.
        /// </summary>
        protected override Boolean IsEnabled()
        {
            if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
            {
                ICalveNia currentProject = CurrentProject;
                IFogElement pipeElement = currentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogElement manholeElement = currentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];

                if (manholeElement != null && pipeElement != null && manholeElement.ESRIFeatureClass != null && pipeElement.ESRIFeatureClass != null
                    && manholeElement.ESRIFeatureLayer != null && pipeElement.ESRIFeatureLayer != null)
                    return true;

            }
            return false;
        }


        protected override void OnClicked()
        {
            // Prepare tool
            m_manholeElement = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            m_defaultManholeSymbol = GraphicalUtils.GetDefaultSymbol(m_manholeElement.ESRIFeatureLayer);
            m_pipeElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];

            // Snapping uses the boundary hit type, so points snap onto the pipe lines themselves.
            m_pipeSnappingAgent = new FogSnappingAgent(Context)
            {
                HitType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary
            };
            m_pipeSnappingAgent.InitializeSnapping(m_pipeElement.ESRIFeatureClass);
        }


        public override Boolean OnDeactivate()
        {
            // If the base class refuses deactivation, the tool's state is kept unchanged.
            if (!base.OnDeactivate())
                return false;

            // Repaints the screen to erase the last snapping preview before the agent is disposed.
            Context.DefaultMapContext.UpdateScreen();

            if (m_pipeSnappingAgent != null)
            {
                m_pipeSnappingAgent.DisposeSnapping();
            }

            m_defaultManholeSymbol = null;
            m_manholeElement = null;
            m_pipeElement = null;

            m_pipeSnappingAgent = null;

            return true;
        }


        public override void OnMouseDown(Int32 button, Int32 shift, Int32 x, Int32 y)
        {
            base.OnMouseDown(button, shift, x, y);

            IPoint mousePoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            // A click that does not snap to a pipe does nothing, so manholes are only ever placed
            // on a pipe.
            if(m_pipeSnappingAgent.SnapPoint(mousePoint))
            {
                // Remove Snapping-Agent graphics to not perturb the display of the newly created features.
                Context.DefaultMapContext.UpdateScreen();

                // The snapped point is projected into the manhole layer's spatial reference
                // because the new manhole feature is stored there.
                IPoint splitPoint = GeometryUtils.CopyAndProject<IPoint>(mousePoint, m_manholeElement.ESRISpatialReference);
                GeometryUtils.Calibrate(splitPoint, mousePoint.SpatialReference);

                FogWorkspaceEditingOperation operation = null;
                try
                {
                    // Verify that there are no pipe endpoints near the newly inserted manhole.
                        // Inserting the manhole at the split point of a pipe will create two end points within a scale close to zero distance.
                    if (HasPipeEndPointNearby(splitPoint, MIN_VALID_END_POINT_DISTANCE))
                    {
                        Context.ShowWarningMessage(Common.Properties.Resources.NEW_MANHOLE_IS_TOO_CLOSE_TO_PIPE_END);
                    }
                    else
                    {
                        // The edit operation is created only in this branch, which is why the
                        // catch block checks it for null.
                        operation = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
                        operation.StartEditing();

                        Perform(splitPoint);

                        operation.StopEditing(Resources.INSERT_NEW_MANHOLE_AND_SPLIT_PIPE_COMMAND);
                    }

                    // These run after the warning as well as after a successful insert. Updating
                    // the snapping cache lets the two new pipe halves be snapped to on the next
                    // click.
                    Context.DefaultMapContext.Refresh();
                    Context.DefaultMapContext.UpdateMapCacheIfRequired();
                    m_pipeSnappingAgent.UpdateSnappingCache(m_pipeElement.ESRIFeatureClass);
                }
                catch(Exception)
                {
                    // Any failure after StartEditing rolls back both the manhole creation and the
                    // split together.
                    if (operation != null)
                        operation.AbortEditing();
                }
            }
        }


        public override void OnMouseMove(Int32 button, Int32 shift, Int32 x, Int32 y)
        {
            base.OnMouseMove(button, shift, x, y);

            // Repaints first so the preview from the previous mouse position is removed before a
            // new one is drawn.
            Context.DefaultMapContext.UpdateScreen();

            IPoint mousePoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            if (m_pipeSnappingAgent.SnapPoint(mousePoint))
            {
                Context.DefaultMapContext.DrawGeometry(mousePoint, m_defaultManholeSymbol);
            }
        }

        /// <summary>
        /// Projects the point into the pipe spatial reference and converts the meter distance into
        /// that reference's units. It then buffers the point and finds pipes intersecting the
        /// buffer. A pipe counts only if its from- or to-point lies inside the buffer. For example,
        /// with a 1.0 m radius, the pipe being split passes through the buffer but is ignored if
        /// both its ends are farther than 1 m away. A pipe ending 0.4 m away returns true.
        /// </summary>
        private Boolean HasPipeEndPointNearby(IPoint potentialManholePoint, Double distanceInMeter)
        {
            ISpatialFilter spFilter = null;
            try
            {
                IPoint manholeInPipeCoordinates = GeometryUtils.CopyAndProject<IPoint>(potentialManholePoint, m_pipeElement.ESRISpatialReference);

                Double hitTestDistance = CommonUtils.ConvertMetersToSpatialReferenceUnits(distanceInMeter, m_pipeElement.ESRISpatialReference);
                IGeometry queryGeometry = ((ITopologicalOperator)manholeInPipeCoordinates).Buffer(hitTestDistance);

                spFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, queryGeometry, m_pipeElement.Fields.ShapeFieldName,
                   ESRI.ArcGIS.Geodatabase.esriSpatialRelEnum.esriSpatialRelIntersects);

                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_pipeElement.ESRIFeatureClass, spFilter, true))
                {
                    IRelationalOperator queryGeometryRelOp = queryGeometry as IRelationalOperator;

                    foreach (IFeature feature in cursor.Features)
                    {
                        // Features whose shape is not a polyline are skipped.
                        IPolyline line = feature.Shape as IPolyline;
                        if (line != null)
                        {
                            if (!queryGeometryRelOp.Disjoint(line.FromPoint) || !queryGeometryRelOp.Disjoint(line.ToPoint))
                                return true;
                        }
                    }
                }
            }
            finally
            {
                // The filter is released even when the loop returns true early.
                CommonUtils.ReleaseComObject(spFilter);
            }
            return false;
        }

        /// <summary>
        /// The manhole is created before the split because SplitPipeByManhole needs the new
        /// manhole's ID.
        /// </summary>
        private void Perform(IPoint splitPoint)
        {
            Int32 fid = FindPipeToSplit(splitPoint);

            Int32 newManholeID = CurrentProject.Structure.Network.CreateManholeUnsafe(splitPoint);          
            // A manhole has been positioned in the network... Let's break the pipe links at the manhole.
            CurrentProject.Structure.Network.SplitPipeByManhole(fid, newManholeID, true);
        }

        /// <summary>
        /// Returns the OID of the first pipe whose shape intersects the point, or -1 when the
        /// search finds none. When several pipes meet at the point, only the first one returned is
        /// used.
        /// </summary>
        private Int32 FindPipeToSplit(IPoint splitPoint)
        {
            Int32 fid = -1;
            IPoint searchPoint = GeometryUtils.CopyAndProject<IPoint>(splitPoint, m_pipeElement.ESRISpatialReference);
            ISpatialFilter searchFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, searchPoint, m_pipeElement.Fields.ShapeFieldName, 
                ESRI.ArcGIS.Geodatabase.esriSpatialRelEnum.esriSpatialRelIntersects);
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_pipeElement.ESRIFeatureClass, searchFilter, true))
            {
                if (cursor.GetNext())
                {
                    fid = cursor.CurrentFeature.OID;
                }
            }

            // Both the filter and the projected copy of the point are released once the OID has
            // been read.
            CommonUtils.ReleaseComObjects(searchFilter, searchPoint);

            return fid;
        }
        #endregion // ITool members
    }
}
