/*
 * Places a new manhole at a fixed distance from an existing one, optionally joined to it by a
 * pipe. While m_mapSelection is set, the tool is selecting: the user drags a rectangle,
 * OnStopSelect picks a manhole, asks for the distance and options, and starts a PipeNetwork from
 * that manhole. Once m_mapSelection is cleared, the tool is placing: mouse moves preview a
 * floating manhole held at that distance in the cursor's direction. A click then confirms the
 * manhole, writes it to the project, discards the network and returns to selecting. Escape or
 * deactivation abandons the pending network.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Editor;

using Fog.Extension.Properties;
using Fog.Extension.Impl;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using FOG.Project.Network;
using FOG.Project.Network.Construction;

using Fog.Extension.Network.Design;
using FOG.Extension.Network;

namespace Fog.Extension.Network.Design
{
    /// <summary>
    /// Инструмент создания колодца на заданном расстоянии от указанного.
    /// </summary>
    public abstract class NewManholesAtDistanceTool : FogMxTool
    {
        #region -=========================ВНУТРЕННИЙ ИНТЕРФЕЙС=========================-

        /// <summary>
        /// Snapping radius in screen pixels; ProjectSnappingTolerance turns it into map units at
        /// the click point.
        /// </summary>
        private const int TOLERANCE = 20;

        #endregion

        #region -=========================ПОЛЯ СВОЙСТВА=========================-

        private IFeatureLayer m_manholesLayer;
        private IFeatureClass m_manholesClass;

        private IFeatureLayer m_pipesLayer;
        private IFeatureClass m_pipesClass;

        private PipeNetwork m_pipeNetwork;
        private MapCooperationContext m_mapContext;

        /// <summary>
        /// Zero means no distance has been chosen, and OnMouseMove previews nothing then. The three
        /// settings persist between placements and prefill the dialog.
        /// </summary>
        private double m_distance;
        private bool m_drawPipe = true;
        private bool m_copyManholeAttributes = true;
        /// <summary>
        /// True while OnMouseDown is placing a manhole, so OnKeyDown ignores Escape during that
        /// time.
        /// </summary>
        private bool m_clicked;

        /// <summary>
        /// Reused for every click; FindSnappingExistingManhole resets its structure, tolerance and
        /// spatial reference each time.
        /// </summary>
        readonly FogExistingManholeSnapper m_existingManholeSnapper;

        #endregion

        #region -=========================ИНИЦИАЛИЗАЦИЯ=========================-

        /// <summary>
        /// Создает инструмент.
        /// </summary>
        public NewManholesAtDistanceTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Network.Design.res.NewManholesAtDistanceTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_NewManholesAtDistanceTool";
            m_existingManholeSnapper = new FogExistingManholeSnapper();
        }

        #endregion

        #region -=========================МЕТОДЫ=========================-

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Any,
                Resources.NEW_MANHOLES_AT_DISTANCE_TOOL,
                Resources.NEW_MANHOLES_AT_DISTANCE_TOOL_TOOLTIP,
                Resources.NEW_MANHOLES_AT_DISTANCE_TOOL);
        }

        #endregion

        #region -=========================ОБРАБОТЧИКИ СОБЫТИЙ=========================-

        protected override void OnClicked()
        {
            // The tool starts in the selecting phase, because the user must first pick the manhole
            // to measure from.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);

            // These layers and classes are cached for the drawing symbols, the selection query and
            // the network's spatial references; IsEnabled requires all four to be non-null.
            m_manholesLayer = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
            m_manholesClass = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass;
            m_pipesLayer = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
            m_pipesClass = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureClass;

            m_mapContext = new MapCooperationContext(Context);
            m_mapContext.ManholeSymbol = m_manholesLayer.GetDefaultSymbol();
            m_mapContext.PipeSymbol = m_pipesLayer.GetDefaultSymbol();
        }

        public override bool OnDeactivate()
        {
            // Any half-built network is dropped, and the distance and pipe option return to their
            // defaults; the copy-attributes choice is kept.
            DisposePipeNetwork();

            m_distance = 0;
            m_drawPipe = true;
            Context.DefaultMapContext.UpdateScreen();
            return true;
        }

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                var structure = CurrentProject.Structure;

                if (structure[StructureConstants.Manholes.ELEMENT_NAME] != null &&
                     structure[StructureConstants.Pipes.ELEMENT_NAME] != null &&
                     structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass != null &&
                     structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureClass != null &&
                     structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer != null &&
                     structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer != null)
                {
                    // With both elements and their classes and layers present, the tool is enabled
                    // only while the current project is being edited.
                    return Extension.Editor.IsEditingCurrentProject;
                }
            }

            return false;
        }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                base.OnMouseDown(button, shift, x, y);

                // In the selecting phase a click belongs to the rectangle selection, not to
                // placement.
                if (m_mapSelection != null)
                    return;

                try
                {
                    m_clicked = true;

                    // The click is moved onto the chosen distance from the last manhole, so the
                    // placed point matches the preview rather than the raw cursor position.
                    IPoint currentManholePoint = ToPointAtDistance(x, y);
                    IExistingManholeReference snappingExistingManhole = FindSnappingExistingManhole(currentManholePoint);

                    if (snappingExistingManhole != null)
                    {
                        // Answering No returns before the inner try. The network and the placing
                        // phase stay as they are, and the user can click elsewhere.
                        if (DialogResult.No == Context.ShowMessage(FOG.Common.Properties.Resources.DO_YOU_WANT_TO_CREATE_MANHOLE_NEAR_EXISTING,
                            FOG.Common.Properties.Resources.QUESTION_CAPTION,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question))
                        {
                            return;
                        }
                    }

                    try
                    {
                        SubmitFloatingPoint(currentManholePoint);

                        // A count above one means the floating point was added after the start
                        // manhole. Otherwise nothing is written, but the network is still
                        // discarded below.
                        if (m_pipeNetwork.IsValid && m_pipeNetwork.ManholeCount > 1)
                        {
                            var manholes = m_pipeNetwork.GetResultantManholes();
                            var pipes = m_pipeNetwork.GetResultantPipes();
                            // Each resultant pipe is turned into a polyline for the path source.
                            var geometries = pipes.Cast<IPipeToCreate>().Select(pipe => pipe.AsPolyline()).ToList<IPolyline>();

                            // With attribute copying on, the first resultant manhole serves as the
                            // attribute template; otherwise no template is passed.
                            IExistingManholeReference manholePrototype = m_copyManholeAttributes ? (IExistingManholeReference)manholes[0] : null;

                            // With pipes on, the whole path of manholes and pipe geometries is
                            // created, and both layers are refreshed on success. With pipes off,
                            // only the last resultant manhole is created on its own, and a
                            // negative result skips the refresh.
                            if (m_drawPipe)
                            {
                                if (CurrentProject.Structure.Network.CreatePipeNetwork(new FogNewNetworkPathSource
                                    {
                                        Manholes = manholes,
                                        PipeGeometries = geometries,
                                        ManholePrototype = manholePrototype
                                    }))
                                {
                                    Context.DefaultMapContext.Refresh(m_manholesLayer);
                                    Context.DefaultMapContext.Refresh(m_pipesLayer);
                                }
                            }
                            else
                            {
                                if (CurrentProject.Structure.Network.CreateSeparateManhole(new FogNewManholeSource
                                {
                                    ManholeToCreate = manholes.Last(),
                                    ManholePrototype = manholePrototype
                                }) >= 0)
                                {
                                    Context.DefaultMapContext.Refresh(m_manholesLayer);
                                }
                            }
                        }

                        // Each click places one manhole; the network is then discarded and the
                        // preview cleared from the screen.
                        DisposePipeNetwork();
                        m_mapContext.UpdateScreen();
                    }
                    finally
                    {
                        // Because this runs in a finally, the tool returns to selecting even if
                        // creating the objects throws.
                        m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
                    }
                }
                finally
                {
                    // Always cleared, so Escape is handled again after the click.
                    m_clicked = false;
                }
            }
            catch (Exception ex)
            {
                // Errors raised during placement are reported with the full exception text instead
                // of leaving the handler.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        private IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint)
        {
            // The snapper's settings are refreshed on every call, because the tolerance is
            // recomputed from the current screen mapping at the click point.
            m_existingManholeSnapper.Structure = CurrentProject.Structure;
            m_existingManholeSnapper.SnappingTolerance = ProjectSnappingTolerance(currentManholePoint);
            m_existingManholeSnapper.MapSpatialReference = Context.FocusMap.SpatialReference;

            return m_existingManholeSnapper.FindSnappingExistingManhole(currentManholePoint);
        }

        private double ProjectSnappingTolerance(IPoint samplePoint)
        {
            // Converts TOLERANCE pixels to map distance by stepping that many pixels right of the
            // point on screen, mapping back, and measuring the X difference in the point's own
            // spatial reference. Example: at 0.5 map units per pixel, the tolerance is 20 × 0.5 =
            // 10 units.
            System.Drawing.Point sampleScreenCoord = Context.DefaultMapContext.GetMouseCoordFromMapPoint(samplePoint);
            IPoint sampleToleranceCoord = Context.DefaultMapContext.GetMapPointFromMouseCoord(sampleScreenCoord.X + TOLERANCE, sampleScreenCoord.Y);
            sampleToleranceCoord.Project(samplePoint.SpatialReference);

            return Math.Abs(samplePoint.X - sampleToleranceCoord.X);
        }

        private void SubmitFloatingPoint(IPoint mapPoint)
        {
            // The floating point is moved to the confirmed location first and then fixed as a
            // manhole, so the new manhole lies where the click was projected.
            m_pipeNetwork.MoveFloatingPoint(mapPoint);
            m_pipeNetwork.SubmitFloatingPointAsManhole(-1);
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            try
            {
                base.OnMouseMove(button, shift, x, y);

                // Nothing is previewed while selecting, before a distance is chosen, or when no
                // network exists.
                if (m_mapSelection != null || m_distance == 0 || m_pipeNetwork == null)
                {
                    return;
                }

                // The preview follows the cursor. Any exception during the move or the drawing is
                // swallowed, so hovering never interrupts the user.
                IPoint currentManholePoint = ToPointAtDistance(x, y);

                m_pipeNetwork.MoveFloatingPoint(currentManholePoint);
                m_pipeNetwork.DrawNetwork(m_mapContext);
            }
            catch
            {
            }
        }

        private IPoint ToPointAtDistance(int x, int y)
        {
            IPoint mousePointInFocusMap = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            // A copy of the cursor point is projected into the manholes class's reference, so the
            // line from the last manhole starts in the same reference.
            IPoint mousePointInNetworkMap = mousePointInFocusMap.CreateCopy().Project(m_manholesClass);
            ISpatialReference calcSR = CurrentProject.Structure.CalculationSpatialReference;
            double distInSrCalcUnits = GetDistanceInCalculationSpatialReferenceUnits();
            // The line runs from the last manhole toward the cursor and is then taken into the
            // calculation reference, where the distance is measured.
            ILine projectedLine = m_pipeNetwork.GetLastManholeGeometry().CreateLine(mousePointInNetworkMap);
            projectedLine.Project(calcSR);
            IPoint resultPoint = GeometryUtils.CreatePoint(0, 0, calcSR);
            // QueryPoint measures the distance along the line from its start and extends past the
            // end when the cursor is nearer than the distance. Example: last manhole at (0,0),
            // cursor at (3,4) and distance 10 give (6,8).
            projectedLine.QueryPoint(esriSegmentExtension.esriExtendTangents, distInSrCalcUnits, false, resultPoint);

            // The result is returned in the focus map's reference, which the snapper and
            // SubmitFloatingPoint receive.
            return resultPoint.CreateCopy().Project(Context.FocusMap);
        }

        private double GetDistanceInCalculationSpatialReferenceUnits()
        {
            // With no calculation reference, or one that is not projected, the dialog's distance
            // is used unchanged.
            ISpatialReference calcSR = CurrentProject.Structure.CalculationSpatialReference;
            double distInSrCalcUnits = m_distance;

            if (calcSR != null &&
                calcSR is IProjectedCoordinateSystem)
            {
                IProjectedCoordinateSystem pcs = (IProjectedCoordinateSystem)calcSR;
                // For a projected calculation reference, the distance is divided by the unit's
                // meters-per-unit. Example: distance 10 with a unit of 0.3048 m gives about 32.81.
                distInSrCalcUnits = m_distance / pcs.CoordinateUnit.MetersPerUnit;
            }

            return distInSrCalcUnits;
        }

        public override void OnKeyDown(int keyCode, int shift)
        {
            base.OnKeyDown(keyCode, shift);

            // Escape is ignored while selecting and while a click is being handled.
            if (m_mapSelection != null || m_clicked)
                return;

            // Key code 27 is Escape. It drops the pending network and returns to selecting without
            // placing anything.
            if (keyCode == 27)
            {
                DisposePipeNetwork();
                Context.DefaultMapContext.UpdateScreen();
                m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
            }
        }

        public override void OnStopSelect(IGeometry selection)
        {
            // A rectangle that hits no usable manhole leaves the tool in the selecting phase.
            IExistingManholeReference selectedManhole = GetExistingManholeBySelection(selection);

            if (selectedManhole == null)
                return;

            using (NewManholeAtDistanceDialog parametersDialog = new NewManholeAtDistanceDialog())
            {
                // The dialog is prefilled with the last accepted settings.
                parametersDialog.Distance = m_distance;
                parametersDialog.DrawPipe = m_drawPipe;
                parametersDialog.CopyManholeAttributes = m_copyManholeAttributes;

                if (parametersDialog.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
                {
                    m_distance = parametersDialog.Distance;
                    m_drawPipe = parametersDialog.DrawPipe;
                    m_copyManholeAttributes = parametersDialog.CopyManholeAttributes;

                    // Clearing the selection switches the tool to the placing phase.
                    m_mapSelection = null;

                    // The network is built in the pipes' and manholes' spatial references and
                    // draws pipes only if the user asked for them.
                    m_pipeNetwork = new PipeNetwork(m_pipesClass.GetSpatialReference(), m_manholesClass.GetSpatialReference())
                    {
                        MapContext = m_mapContext,
                        DrawPipes = parametersDialog.DrawPipe
                    };

                    m_pipeNetwork.SubmitStartManhole(selectedManhole);
                }
                else
                {
                    // On cancel, any earlier network is dropped and a new rectangle selection
                    // starts.
                    DisposePipeNetwork();
                    m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
                }
            }
        }

        private IExistingManholeReference GetExistingManholeBySelection(IGeometry selection)
        {
            IFogElement manholes = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];

            selection.Calibrate(m_manholesClass);
            // The selection, prepared against the manholes class, becomes an intersects filter on
            // that class's shape field.
            ISpatialFilter spFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, selection, m_manholesClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

            try
            {
                using (FOGCursor cur = FOGCursor.MakeSearchCursor(m_manholesClass, spFilter, true))
                {
                    // Only the first intersecting feature is considered. If it lacks a manhole id
                    // or a shape, null is returned without trying the next feature.
                    if (cur.GetNext())
                    {
                        IFeature f = cur.CurrentFeature;
                        string manholeId = manholes.GetRowValue<string>(f, FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID);
                        if (string.IsNullOrEmpty(manholeId) || f.Shape.IsNullOrEmpty())
                            return null;

                        // The reference keeps a copy of the shape, the object id and the manhole
                        // id.
                        return new ExistingManholeReference(f.ShapeCopy as IPoint)
                            {
                                FeatureOid = f.OID,
                                FeatureId = manholeId
                            };
                    }
                }
            }
            finally
            {
                // The filter is released even when the search throws.
                CommonUtils.ReleaseComObject(spFilter);
            }

            return null;
        }

        private void DisposePipeNetwork()
        {
            // Does nothing when there is no network; the field ends null in both cases.
            if (m_pipeNetwork != null)
            {
                m_pipeNetwork.Dispose();
            }

            m_pipeNetwork = null;
        }

        #endregion
    }
}
