/*
 * Runs an interactive map tool that moves the loose end of a pipe to a clicked point, either
 * together with the manhole that ends it or by creating a new manhole there. OnClicked caches the
 * manhole and pipe layers, classes and symbols and enters select mode. OnStopSelect turns a
 * dragged rectangle into a TargetDescription and enters split mode. OnMouseMove then rubber-bands
 * a preview line and manhole point, and OnMouseDown performs the edit inside one workspace edit
 * operation. m_targetDescription is shared state: it is non-null only between a successful
 * selection and the next return to select mode, and it gates both mouse handlers.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace FOG.Extension.Network.Design
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Network.SplitAndPasteTool")]
    [System.Runtime.InteropServices.Guid("86104067-DD56-4104-987A-5A515905A994")]
    public sealed class SplitAndPasteTool : FOGMxTool
    {
        #region Constants

        /// <summary>
        /// Radius in screen pixels of the circle HasManholeNearby searches around the split point;
        /// it is converted to map units at the current display scale.
        /// </summary>
        private const int TOLERANCE = 20;

        #endregion

        #region Fields

        /// <summary>
        /// Set by OnClicked and used by every later step, so OnClicked must run before any
        /// selection or click is handled.
        /// </summary>
        private IFeatureLayer m_manholesLayer;
        private IFeatureClass m_manholesClass;
        private ISymbol m_newManholeSymbol;
        private IFeatureLayer m_pipesLayer;
        private IFeatureClass m_pipesClass;
        private ISymbol m_pipeSymbol;
        private TargetDescription m_targetDescription;
        /// <summary>
        /// Preview geometries for split mode: a multipoint holding at most one manhole point and a
        /// polyline holding at most one segment. InitializeSplitMode creates them and
        /// DeactivateNetwork nulls them.
        /// </summary>
        private IPointCollection m_manholeNetwork;
        private ISegmentCollection m_pipeNetwork;

        #endregion

        #region class TargetDescription

        /// <summary>
        /// Describes the chosen dangling pipe end. It carries the manhole (or its future position
        /// when no manhole exists), the pipe, and how the pipe's digitized direction relates to the
        /// moved end.
        /// </summary>
        private class TargetDescription
        {
            public TargetDescription(int manholeOid, int pipeOid, IPoint manholePoint, IPolyline pipePolyline)
            {
                SelectedManholeOID = manholeOid;
                SelectedPipeOID = pipeOid;
                SelectedPipeLine = pipePolyline;
                SelectedManholePoint = manholePoint;
                // A negative manhole OID means the end has no manhole feature;
                // LocateTargetFromPipes passes -1, and Perform then creates a manhole instead of
                // moving one.
                IsManholeDummy = manholeOid < 0;
            }

            #region Accessors

            public int SelectedManholeOID { get; set; }

            public int SelectedPipeOID { get; set; }

            public IPoint SelectedManholePoint { get; set; }

            /// <summary>
            /// The pipe vertex next to the moved end. The preview line and the split search both
            /// start from it, so the moved end is reconnected to the rest of the pipe.
            /// </summary>
            public IPoint PreceedingPipePoint { get; set; }

            public IPolyline SelectedPipeLine { get; set; }

            /// <summary>
            /// True when the moved end is the pipe's "from" manhole end, which decides whether FROM
            /// or TO attributes are read and written.
            /// </summary>
            public bool IsFromManholeSelected { get; set; }

            public bool IsManholeDummy { get; set; }

            /// <summary>
            /// Equal to IsFromManholeSelected exactly when the moved end is the polyline's
            /// FromPoint; Perform relies on this to choose which endpoint to replace.
            /// </summary>
            public bool IsPipeGeometryCoOriented { get; set; }

            #endregion
        }

        #endregion

        #region Constructors

        public SplitAndPasteTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "FOG.Extension.Network.Design.res.SplitAndPasteTool.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_SplitAndPasteTool";
        }

        #endregion

        #region Properties

        /// <summary>
        /// While true, OnKeyDown ignores keys, so ESC cannot reset the tool in the middle of an
        /// edit; InterruptionBlocker sets and clears it.
        /// </summary>
        private bool NoInterruption { get; set; }

        #endregion

        #region IFOGMxTool Members

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                                     Resources.SPLIT_AND_PASTE_TOOL);
        }

        #endregion

        #region FOGMxTool implementation

        /// <summary>
        /// Enabled only while the current project is being edited and both the manholes and pipes
        /// element sets resolve to a non-null feature class and feature layer, since later steps
        /// dereference all four.
        /// </summary>
        protected override bool IsEnabled()
        {
            if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
            {
                var pipes = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                var manholes = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];

                if (manholes != null && pipes != null &&
                    ((IFogDataLayerSet) manholes).ESRIFeatureClass != null && ((IFogDataLayerSet) pipes).ESRIFeatureClass != null &&
                    ((IFogDataLayerSet) manholes).ESRIFeatureLayer != null && ((IFogDataLayerSet) pipes).ESRIFeatureLayer != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Drops the preview geometries, clears the target and map selection, redraws both layers,
        /// and releases the project's cached object wrappers.
        /// </summary>
        public override bool OnDeactivate()
        {
            DeactivateNetwork();
            InitializeSelectMode();
            RefreshNetworkLayers();
            if (CurrentProject != null)
            {
                CurrentProject.Structure.ObjectGroupFactory.DisposeAllFogObjects();
            }
            return true;
        }

        protected override void OnClicked()
        {
            // Caches the layers, classes and default symbols once per activation; the symbols are
            // used only for drawing the preview.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);

            m_manholesLayer = ((IFogDataLayerSet) CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME]).
                ESRIFeatureLayer;
            m_manholesClass = ((IFogDataLayerSet) CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME]).
                ESRIFeatureClass;
            m_newManholeSymbol = GraphicalUtils.GetDefaultSymbol(m_manholesLayer);

            m_pipesLayer = ((IFogDataLayerSet) CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME]).
                ESRIFeatureLayer;
            m_pipesClass = ((IFogDataLayerSet) CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME]).
                ESRIFeatureClass;
            m_pipeSymbol = GraphicalUtils.GetDefaultSymbol(m_pipesLayer);

            InitializeSelectMode();
        }

        /// <summary>
        /// Returns to select mode and redraws when key code 27 arrives, discarding a pending target
        /// and its preview.
        /// </summary>
        public override void OnKeyDown(int keyCode, int shift)
        {
            if (NoInterruption)
                return;

            base.OnKeyDown(keyCode, shift);

            if (keyCode == 27) //ESC
            {
                InitializeSelectMode();
                RefreshNetworkLayers();
            }
        }

        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                // Calibrates the selection rectangle to the manholes class before the target
                // search, which reprojects its own copies for each class.
                GeometryUtils.Calibrate(selection, m_manholesClass);

                if ((m_targetDescription = FindSelectedObject(selection)) != null)
                {
                    // A negative OID means no manhole was selected, so only the pipe layer's
                    // selection needs redrawing.
                    if (m_targetDescription.SelectedManholeOID >= 0)
                    {
                        Context.DefaultMapContext.Refresh(m_manholesLayer, esriViewDrawPhase.esriViewGeoSelection);
                    }
                    Context.DefaultMapContext.Refresh(m_pipesLayer, esriViewDrawPhase.esriViewGeoSelection);
                    InitializeSplitMode();
                }
                else
                {
                    InitializeSelectMode();
                }
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Rubber-bands the proposed new pipe end: each move replaces the single preview segment
        /// from the preceding pipe vertex to the cursor and the single preview manhole point.
        /// </summary>
        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            base.OnMouseMove(button, shift, x, y);

            if (m_targetDescription == null)
                return;

            var mapPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);

            var manholePoint = GeometryUtils.CopyAndProject(mapPoint, m_manholesClass);
            GeometryUtils.Calibrate(manholePoint, Context.FocusMap.SpatialReference);

            var targetPipePoint = GeometryUtils.CreateCopy(m_targetDescription.PreceedingPipePoint);

            var pipe = GeometryUtils.CreateLine(targetPipePoint, manholePoint);

            // Removing the previous segment keeps the preview polyline at one segment, not a
            // growing chain of old positions.
            if (m_pipeNetwork.SegmentCount != 0)
            {
                m_pipeNetwork.RemoveSegments(0, 1, true);
            }

            // SegmentsChanged must follow direct segment edits so the polyline's cached envelope
            // and state match the new segment before it is copied for drawing.
            m_pipeNetwork.AddSegment((ISegment) pipe, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
            m_pipeNetwork.SegmentsChanged();

            if (m_manholeNetwork.PointCount != 0)
            {
                m_manholeNetwork.UpdatePoint(0, manholePoint);
            }
            else
            {
                m_manholeNetwork.AddPoint(manholePoint, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
            }

            DrawNetwork();
        }

        /// <summary>
        /// Commits the move at the clicked point. The InterruptionBlocker keeps key presses from
        /// resetting state during the edit, and every outcome ends back in select mode.
        /// </summary>
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            base.OnMouseDown(button, shift, x, y);

            if (m_targetDescription == null)
                return;

            using (var blocker = new InterruptionBlocker(this))
            {
                FogWorkspaceEditingOperation operation = null;

                try
                {
                    var targetSreenPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                    var manholePoint = GeometryUtils.CopyAndProject(targetSreenPoint,
                                                                    m_manholesClass);
                    var targetPipePoint = GeometryUtils.CreateCopy(m_targetDescription.PreceedingPipePoint);

                    int splittedPipeOid;
                    // The actual new end may differ from the click: when the preview line crosses
                    // other pipes, the crossing nearest the click is used and that pipe's OID is
                    // returned for splitting.
                    var splitPoint = FindSplitPoint(targetPipePoint, manholePoint, out splittedPipeOid);

                    // Refuses to place the end within TOLERANCE pixels of another manhole; no edit
                    // operation is started, so nothing needs aborting.
                    if (HasManholeNearby(splitPoint))
                    {
                        Context.ShowWarningMessage(Common.Properties.Resources.MANHOLE_IS_TOO_CLOSE);
                    }
                    else
                    {
                        // Perform runs inside one edit operation so that moving or creating the
                        // manhole, reshaping the pipe and splitting a crossed pipe are committed
                        // or aborted together.
                        operation = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
                        operation.StartEditing();
                        Perform(splittedPipeOid, splitPoint);
                        operation.StopEditing(Resources.SPLIT_AND_PASTE_TOOLS);
                    }

                    RefreshNetworkLayers();
                    Context.DefaultMapContext.UpdateMapCacheIfRequired();
                }
                catch (NotApplicableDataException dataExc)
                {
                    if (operation != null)
                    {
                        operation.AbortEditing();
                    }
                    Context.ShowWarningMessage(dataExc.Message);
                }
                catch (Exception exc)
                {
                    if (operation != null)
                    {
                        operation.AbortEditing();
                    }
                    Context.ShowErrorMessage(exc.ToString());
                }

                InitializeSelectMode();
            }
        }

        #endregion

        #region Support

        /// <summary>
        /// Applies the move. It reshapes the selected pipe so its moved endpoint is splitPoint,
        /// then moves the existing manhole there or creates one and links it to the pipe. It
        /// recomputes the pipe length, then either splits the crossed pipe at the manhole or, for a
        /// new unconnected manhole, derives its levels from the pipe. The pipe level is read before
        /// the geometry changes, from the end being moved.
        /// </summary>
        private void Perform(int splitPipeOid, IPoint splitPoint)
        {
            var structure = CurrentProject.Structure;
            var objectGroupFactory = structure.ObjectGroupFactory;
            var pipesGroup = objectGroupFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);
            var manholesGroup = objectGroupFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

            var pipe = pipesGroup.GetObject(m_targetDescription.SelectedPipeOID);
            var pipeDiameter = (double?) pipe.GetValue(StructureConstants.Pipes.DIAMETER);
            var pipeLevel = GetPipeLevel(pipe, m_targetDescription.IsFromManholeSelected);

            var pipeGeom = m_targetDescription.SelectedPipeLine;
            // With geometryCoOriented meaning the moved end was nearer the polyline's FromPoint,
            // IsPipeGeometryCoOriented equals IsFromManholeSelected exactly when
            // geometryCoOriented is true. This test therefore replaces FromPoint in that case and
            // ToPoint otherwise. Example: IsFromManholeSelected false and the end at FromPoint
            // gives IsPipeGeometryCoOriented false, the values match, and FromPoint is replaced.
            if (!(m_targetDescription.IsPipeGeometryCoOriented ^ m_targetDescription.IsFromManholeSelected))
            {
                pipeGeom.FromPoint = GeometryUtils.CopyAndProject(splitPoint, m_pipesClass);
            }
            else
            {
                pipeGeom.ToPoint = GeometryUtils.CopyAndProject(splitPoint, m_pipesClass);
            }
            // Checked before any feature is stored; the exception propagates to OnMouseDown, which
            // aborts the edit operation.
            AssertPolylineHasNoSelfIntersecting(pipeGeom);

            var manholeObject = m_targetDescription.SelectedManholeOID >= 0
                                    ? manholesGroup.GetObject(m_targetDescription.SelectedManholeOID)
                                    : null;
            if (manholeObject != null)
            {
                manholeObject.Geometry = GeometryUtils.CopyAndProject(splitPoint, m_manholesClass);
                manholesGroup.StoreObject(manholeObject);
            }
            else if (m_targetDescription != null && m_targetDescription.IsManholeDummy)
            {
                // A new manhole is created at the unprojected split point, and only the pipe's
                // FROM or TO manhole id matching the moved end is set to its ID.
                var manholeOID = CurrentProject.Structure.Network.CreateManholeUnsafe(splitPoint);
                manholeObject = manholesGroup.GetObject(manholeOID);

                if (m_targetDescription.IsFromManholeSelected)
                {
                    pipe.SetValue(StructureConstants.Pipes.FROM_MANHOLE_ID, manholeObject.ID);
                }
                else
                {
                    pipe.SetValue(StructureConstants.Pipes.TO_MANHOLE_ID, manholeObject.ID);
                }
            }

            pipe.Geometry = pipeGeom;
            UpdatePipeLength(pipe);

            pipesGroup.StoreObject(pipe);

            // A non-negative OID means FindSplitPoint found a crossing, so the crossed pipe is
            // split at the manhole's position. Otherwise only a newly created manhole gets levels
            // computed from the pipe.
            if (splitPipeOid >= 0)
            {
                CurrentProject.Structure.Network.SplitPipeByManhole(splitPipeOid, manholeObject.OID,
                                                                    m_targetDescription.IsManholeDummy);
            }
            else if (m_targetDescription.IsManholeDummy)
            {
                double? bottomLevel, topLevel;
                CalculateTopAndBottomOfPipe(pipeLevel, pipeDiameter,
                                            CurrentProject.Structure.Network.PipeLevelType,
                                            out bottomLevel, out topLevel);
                SetManholeLevels(manholeObject, bottomLevel, topLevel);
                manholesGroup.StoreObject(manholeObject);
            }

            // Releases the cached wrappers for the edited pipe and manhole so later reads come
            // from the feature classes.
            pipesGroup.DisposeObject(pipe.OID);
            manholesGroup.DisposeObject(manholeObject.OID);
        }

        /// <summary>
        /// Simplifies a copy of the reshaped pipe; more than one part afterwards is taken as
        /// self-intersection. A warning is shown and an exception aborts the edit.
        /// </summary>
        private void AssertPolylineHasNoSelfIntersecting(IPolyline polyline)
        {
            var copyPolyline = GeometryUtils.CreateCopy(polyline);

            if (copyPolyline != null)
            {
                var copyGeom = GeometryUtils.Simplify(copyPolyline) as IGeometryCollection;

                if (copyGeom != null && copyGeom.GeometryCount > 1)
                {
                    Context.ShowWarningMessage(Resources.PIPE_HAS_SELF_INTERSECTION_MESSAGE);
                    throw new FOGException(Resources.PIPE_HAS_SELF_INTERSECTION_MESSAGE);
                }
            }
        }

        /// <summary>
        /// Derives a pipe's top and bottom elevations from one stored level, according to whether
        /// that level marks the top, centre or bottom of the pipe. A null level leaves both null.
        /// Example: BottomLevel type, level 10.0 and diameter 0.5 give bottom 10.0 and top 10.5;
        /// CenterLevel with the same values gives 9.75 and 10.25. CenterLevel without a diameter
        /// leaves both null.
        /// </summary>
        private void CalculateTopAndBottomOfPipe(double? pipeLevel, double? pipeDiameter,
                                                 PipeLevelLocationType pipeAssignmentType, out double? top,
                                                 out double? bottom)
        {
            bottom = top = null;

            if (pipeLevel != null)
            {
                if (pipeAssignmentType == PipeLevelLocationType.BottomLevel)
                {
                    bottom = pipeLevel;
                }
                else if (pipeAssignmentType == PipeLevelLocationType.TopLevel)
                {
                    top = pipeLevel;
                }

                if (pipeDiameter != null)
                {
                    switch (pipeAssignmentType)
                    {
                        case PipeLevelLocationType.TopLevel:
                            {
                                bottom = top - pipeDiameter;
                                break;
                            }

                        case PipeLevelLocationType.CenterLevel:
                            {
                                bottom = pipeLevel - (pipeDiameter / 2.0);
                                top = pipeLevel + (pipeDiameter / 2.0);
                                break;
                            }

                        case PipeLevelLocationType.BottomLevel:
                            {
                                top = bottom + pipeDiameter;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the pipe's FROM or TO level; double.MinValue and a Blank measurement status both
        /// count as no level, which yields null.
        /// </summary>
        private double? GetPipeLevel(IFogObject pipeObject, bool fromLevel)
        {
            double? pipeLevel = FogValuesConverter.ToDouble(fromLevel
                                                            ? pipeObject.GetValue(StructureConstants.Pipes.FROM_LEVEL)
                                                            : pipeObject.GetValue(
                                                                  StructureConstants.Pipes.TO_LEVEL));
            if (double.MinValue == pipeLevel) pipeLevel = null;
            var fromStatus = fromLevel
                                 ? FogValuesConverter.ToMeasurementType(
                                       pipeObject.GetValue(StructureConstants.Pipes.FROM_STATUS))
                                 : FogValuesConverter.ToMeasurementType(
                                       pipeObject.GetValue(StructureConstants.Pipes.TO_STATUS));
            if (fromStatus == fogMeasurementTypes.Blank)
            {
                pipeLevel = null;
            }

            return pipeLevel;
        }

        /// <summary>
        /// The length is measured on a copy projected to the project's calculation spatial
        /// reference and rounded to the configured level precision. Example: 12.3456 with precision
        /// 2 stores 12.35.
        /// </summary>
        private void UpdatePipeLength(IFogObject pipeObject)
        {
            var length =
                ((IPolyline)
                 GeometryUtils.Project(GeometryUtils.CreateCopy(pipeObject.Geometry),
                                       CurrentProject.Structure.CalculationSpatialReference)).Length;

            length = Math.Round(length, CurrentProject.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision);
            pipeObject.SetValue(StructureConstants.Pipes.LENGTH, length);
        }

        /// <summary>
        /// double.MinValue and double.MaxValue are treated as missing. A missing level is written
        /// as 0.0 with Blank status, so the status field, not the value, tells whether a level
        /// exists.
        /// </summary>
        private void SetManholeLevels(IFogObject manholeObject, double? topLevel, double? bottomLevel)
        {
            if (double.MinValue == topLevel || double.MaxValue == topLevel)
                topLevel = null;
            if (double.MinValue == bottomLevel || double.MaxValue == bottomLevel)
                bottomLevel = null;

            manholeObject.SetValueNoValidation(StructureConstants.Manholes.BOTTOM_LEVEL, bottomLevel ?? 0.0);
            manholeObject.SetValueNoValidation(StructureConstants.Manholes.BOTTOM_STATUS,
                                               bottomLevel != null ? (short)fogMeasurementTypes.Measured : (short)fogMeasurementTypes.Blank);
            manholeObject.SetValueNoValidation(StructureConstants.Manholes.TOP_LEVEL, topLevel ?? 0.0);
            manholeObject.SetValueNoValidation(StructureConstants.Manholes.TOP_STATUS,
                                               topLevel != null ? (short)fogMeasurementTypes.Measured : (short)fogMeasurementTypes.Blank);
        }

        /// <summary>
        /// Recreates the rectangle selection helper and clears the target and map selection;
        /// failures are swallowed so the reset can be called from any handler, including
        /// deactivation.
        /// </summary>
        private void InitializeSelectMode()
        {
            try
            {
                m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
                ClearSelectionObject();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Dropping the rectangle helper switches the tool from selecting to placing. The empty
        /// preview geometries take the pipe and manhole class references that OnMouseMove feeds
        /// into them.
        /// </summary>
        private void InitializeSplitMode()
        {
            m_mapSelection = null;
            m_pipeNetwork = new PolylineClass();
            GeometryUtils.Project((IGeometry) m_pipeNetwork, m_pipesClass);

            m_manholeNetwork = new MultipointClass();
            GeometryUtils.Project((IGeometry) m_manholeNetwork, m_manholesClass);
        }

        private void RefreshNetworkLayers()
        {
            Context.DefaultMapContext.Refresh(m_manholesLayer, true);
            Context.DefaultMapContext.Refresh(m_pipesLayer, true);
        }

        private void DeactivateNetwork()
        {
            m_manholeNetwork = null;
            m_pipeNetwork = null;
        }

        /// <summary>
        /// UpdateScreen erases the previous preview before drawing; the drawn copies are projected
        /// to the focus map, which leaves the stored previews in the class references.
        /// </summary>
        private void DrawNetwork()
        {
            Context.DefaultMapContext.UpdateScreen();

            var drawingManholeNetwork = GeometryUtils.CreateCopy((IGeometry) m_manholeNetwork);
            var drawingPipeNetwork = GeometryUtils.CreateCopy((IGeometry) m_pipeNetwork);

            GeometryUtils.Project(drawingManholeNetwork, Context.FocusMap);
            GeometryUtils.Project(drawingPipeNetwork, Context.FocusMap);

            Context.DefaultMapContext.DrawGeometry(drawingPipeNetwork, m_pipeSymbol);
            Context.DefaultMapContext.DrawGeometry(drawingManholeNetwork, m_newManholeSymbol);
        }

        /// <summary>
        /// Returns false when clearing the map selection throws, and FindSelectedObject then
        /// reports no target.
        /// </summary>
        private bool ClearSelectionObject()
        {
            bool res = true;

            try
            {
                m_targetDescription = null;
                ClearSelectionOnMap();
            }
            catch (Exception)
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Any failure in the search or in highlighting yields null, which OnStopSelect treats as
        /// "nothing selected" and answers by resetting to select mode.
        /// </summary>
        private TargetDescription FindSelectedObject(IGeometry selection)
        {
            TargetDescription res = null;

            try
            {
                if (ClearSelectionObject())
                {
                    res = GetSelectedManholeWithOnePipe(selection);

                    if (res != null)
                    {
                        SetSelectionOnMap(res);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return res;
        }

        private TargetDescription GetSelectedManholeWithOnePipe(IGeometry selection)
        {
            TargetDescription res = null;

            try
            {
                selection = GeometryUtils.CreateCopy(selection);
                // Manholes are preferred: the pipe search runs only when no suitable manhole
                // intersects the rectangle. The copy keeps the reprojections in both searches from
                // altering the caller's selection.
                res = LocateTargetFromManholes(selection) ?? LocateTargetFromPipes(selection);
            }
            catch (Exception)
            {
                // ignored
            }

            return res;
        }

        /// <summary>
        /// Returns the first intersecting manhole that has exactly one associated pipe whose status
        /// is not Dummy, so only dead-end manholes qualify. The moved end counts as the "from" end
        /// when the manhole's ID equals the pipe's FROM_MANHOLE_ID.
        /// </summary>
        private TargetDescription LocateTargetFromManholes(IGeometry selection)
        {
            TargetDescription res = null;
            GeometryUtils.Project(selection, m_manholesClass);
            var spFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, selection,
                                                        m_manholesClass.ShapeFieldName,
                                                        esriSpatialRelEnum.esriSpatialRelIntersects);

            using (var enm = FOGCursor.MakeSearchCursor(m_manholesClass, spFilter, true))
            {
                var objectFactory = CurrentProject.Structure.ObjectGroupFactory;
                var objectGroup = objectFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

                foreach (IFeature feature in enm.Features)
                {
                    var manholeObject = objectGroup.GetObject(feature);
                    var pipeObjects = manholeObject.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);

                    if (pipeObjects.Count == 1 && pipeObjects[0].Status != FogObjectStatus.Dummy)
                    {
                        var pipeObject = pipeObjects[0];

                        var pointGeometry = GeometryUtils.CreateCopy(manholeObject.Geometry) as IPoint;
                        var lineGeometry = GeometryUtils.CreateCopy(pipeObject.Geometry) as IPolyline;

                        res = new TargetDescription(manholeObject.OID, pipeObject.OID, pointGeometry, lineGeometry)
                                  {
                                      IsFromManholeSelected =
                                          manholeObject.ID ==
                                          pipeObject.GetValue(
                                              StructureConstants.Pipes.FROM_MANHOLE_ID) as string
                                  };
                        bool isPipeGeometryCoOriented;
                        IPoint preceedingPipePoint;
                        AnalyzeInitialPipeAndManholeGeometries(pointGeometry, lineGeometry, res.IsFromManholeSelected,
                                                               out isPipeGeometryCoOriented, out preceedingPipePoint);
                        res.IsPipeGeometryCoOriented = isPipeGeometryCoOriented;
                        res.PreceedingPipePoint = preceedingPipePoint;

                        break;
                    }
                }
            }

            return res;
        }

        private TargetDescription LocateTargetFromPipes(IGeometry selection)
        {
            TargetDescription res = null;
            GeometryUtils.Project(selection, m_pipesClass);
            var spFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, selection,
                                                        m_pipesClass.ShapeFieldName,
                                                        esriSpatialRelEnum.esriSpatialRelIntersects);

            using (var enm = FOGCursor.MakeSearchCursor(m_pipesClass, spFilter, true))
            {
                var objectFactory = CurrentProject.Structure.ObjectGroupFactory;
                var structure = CurrentProject.Structure;
                var pipesElement = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var pipesGroup = objectFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);

                foreach (IFeature feature in enm.Features)
                {
                    // Manhole ids are read straight from the row buffer so pipes can be filtered
                    // before any object wrapper is built.
                    var fromManholeId = (string)GdbUtils.GetRowValue((IRowBuffer)feature, pipesElement.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_MANHOLE_ID));
                    var toManholeId = (string)GdbUtils.GetRowValue((IRowBuffer)feature, pipesElement.Fields.FindESRIIndex(StructureConstants.Pipes.TO_MANHOLE_ID));

                    // Keeps only pipes where exactly one of the two manhole ids is empty; pipes
                    // connected at both ends or at neither are skipped.
                    if (!(string.IsNullOrEmpty(fromManholeId) ^ string.IsNullOrEmpty(toManholeId)))
                        continue;

                    var pipeObject = pipesGroup.GetObject(feature);
                    var manholeObjects = pipeObject.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);

                    var manholePoint = manholeObjects[0].Geometry as IPoint;
                    var pipeLine = (IPolyline)feature.ShapeCopy;
                    // The target end is the endpoint chosen by the polyline's direction relative
                    // to its single manhole, and it is copied so later edits do not alter the
                    // shape copy.
                    var splitPoint = GeometryUtils.IsPolylineDirectionFromTo(pipeLine, manholePoint, (IPoint)null)
                                         ? pipeLine.ToPoint
                                         : pipeLine.FromPoint;

                    splitPoint = GeometryUtils.CreateCopy(splitPoint);
                    // OID -1 marks the end as having no manhole. The moved end is the "from" end
                    // when the existing manhole is the pipe's TO manhole.
                    res = new TargetDescription(-1, feature.OID, splitPoint, pipeLine)
                              {IsFromManholeSelected = manholeObjects[0].ID == toManholeId};

                    bool isPipeGeometryCoOriented;
                    IPoint preceedingPipePoint;
                    AnalyzeInitialPipeAndManholeGeometries(splitPoint, pipeLine, res.IsFromManholeSelected,
                                                           out isPipeGeometryCoOriented, out preceedingPipePoint);
                    res.IsPipeGeometryCoOriented = isPipeGeometryCoOriented;
                    res.PreceedingPipePoint = preceedingPipePoint;

                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Decides which polyline end is the moved one by distance: the end whose FromPoint is at
        /// least as close counts as the FromPoint end. It also returns the vertex next to that end.
        /// Example: a 4-vertex pipe whose moved end is its ToPoint yields vertex index 2; a
        /// 2-vertex pipe yields its opposite endpoint.
        /// </summary>
        private void AnalyzeInitialPipeAndManholeGeometries(IPoint manholePoint, IPolyline pipeLine,
                                                            bool isFromManholeSelected,
                                                            out bool isPipeGeometryCoOriented,
                                                            out IPoint preceedingPipePoint)
        {
            var geometryCoOriented = GeometryUtils.GetDistanceBetweenTwoPoints(manholePoint,
                                                                               pipeLine.FromPoint) <=
                                     GeometryUtils.GetDistanceBetweenTwoPoints(manholePoint, pipeLine.ToPoint);

            isPipeGeometryCoOriented = !(isFromManholeSelected ^ geometryCoOriented);

            preceedingPipePoint = null;
            var pipeGeom = pipeLine as IPointCollection;
            // A polyline with fewer than two points leaves the preceding point null.
            if (pipeGeom != null && pipeGeom.PointCount >= 2)
            {
                if (geometryCoOriented)
                {
                    preceedingPipePoint = pipeGeom.get_Point(1);
                }
                else
                {
                    preceedingPipePoint = pipeGeom.get_Point(pipeGeom.PointCount - 2);
                }
            }
        }

        private void ClearSelectionOnMap()
        {
            Context.DefaultMapContext.ClearSelection(m_manholesLayer);
            Context.DefaultMapContext.ClearSelection(m_pipesLayer);
        }

        private void SetSelectionOnMap(TargetDescription targetDescription)
        {
            if (targetDescription != null)
            {
                // The manhole is highlighted only when a real manhole was selected; the pipe is
                // always highlighted.
                if (targetDescription.SelectedManholeOID >= 0)
                {
                    Context.DefaultMapContext.SelectFeature(m_manholesLayer, targetDescription.SelectedManholeOID,
                                                            false);
                }

                Context.DefaultMapContext.SelectFeature(m_pipesLayer, targetDescription.SelectedPipeOID, false);
            }
        }

        /// <summary>
        /// Returns where the new end actually lands. A one-segment line from the preceding vertex
        /// to the cursor is intersected with every other pipe, and the crossing farthest along it
        /// (nearest the cursor) wins. distAlongLine is a ratio from 0 to 1 because the ratio flag
        /// is set. Example: crossings at 0.3 and 0.8 on two pipes pick the 0.8 point and that
        /// pipe's OID. A crossing at ratio 0 is never chosen since maxDist starts at 0.
        /// </summary>
        private IPoint FindSplitPoint(IPoint fromLinePoint, IPoint toLinePoint, out int splittedPipeOid)
        {
            splittedPipeOid = -1;
            IPolyline splitLine = new PolylineClass();
            splitLine.SpatialReference = GdbUtils.GetSpatialReference(m_pipesClass);
            fromLinePoint = GeometryUtils.CreateCopy(fromLinePoint);
            toLinePoint = GeometryUtils.CreateCopy(toLinePoint);
            GeometryUtils.Project(fromLinePoint, m_pipesClass);
            GeometryUtils.Project(toLinePoint, m_pipesClass);
            var targetPipe = GeometryUtils.CreateLine(fromLinePoint, toLinePoint);
            ((ISegmentCollection)splitLine).AddSegment((ISegment)targetPipe, ref GeometryUtils.Missing, ref GeometryUtils.Missing);

            double maxDist = 0.0;
            IPoint targetPoint = null;
            // The selected pipe is excluded by OID because the search line starts on its own
            // vertex and would always intersect it.
            var searchFilter =
                GdbUtils.CreateSpatialFilter(string.Empty, string.Format("{0}<>{1}", m_pipesClass.OIDFieldName, m_targetDescription.SelectedPipeOID),
                                             splitLine, m_pipesClass.ShapeFieldName,
                                             esriSpatialRelEnum.esriSpatialRelIntersects);
            using (var enm = FOGCursor.MakeSearchCursor(m_pipesClass, searchFilter, true))
            {
                foreach (IFeature feature in enm.Features)
                {
                    var wholePipeGeometry = feature.ShapeCopy;
                    var intersectionGeometry = ((ITopologicalOperator)splitLine).Intersect(wholePipeGeometry, esriGeometryDimension.esriGeometry0Dimension);
                    if (!GeometryUtils.IsNullOrEmpty(intersectionGeometry) && intersectionGeometry is IGeometryCollection)
                    {
                        var geomCollection = intersectionGeometry as IGeometryCollection;
                        double distAlongLine = 0.0;
                        double distToLine = 0.0;
                        bool rightSide = false;

                        for (int i = 0; i < geomCollection.GeometryCount; i++)
                        {
                            var geomPoint = (IPoint)geomCollection.get_Geometry(i);

                            var nearestPoint = new PointClass();
                            splitLine.QueryPointAndDistance(esriSegmentExtension.esriNoExtension, geomPoint, true,
                                                            nearestPoint, ref distAlongLine, ref distToLine, ref rightSide);
                            if (distAlongLine > maxDist)
                            {
                                maxDist = distAlongLine;
                                targetPoint = nearestPoint;
                                splittedPipeOid = feature.OID;
                            }
                        }
                    }
                }
            }

            // With no crossing, the cursor point (already projected to the pipe class) is used and
            // the OID stays -1, so Perform splits nothing.
            if (targetPoint == null)
                targetPoint = toLinePoint;

            return targetPoint;
        }

        /// <summary>
        /// Converts TOLERANCE pixels to a map-unit radius by offsetting the point 20 pixels
        /// horizontally on screen and mapping back. It then checks for any other manhole
        /// intersecting that circle. Excluding SelectedManholeOID keeps the manhole being moved
        /// from blocking itself; for a pipe target the OID is -1.
        /// </summary>
        private bool HasManholeNearby(IPoint targetManhole)
        {
            var targetManholePoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(targetManhole);
            var targetPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(targetManholePoint.X + TOLERANCE, targetManholePoint.Y);
            GeometryUtils.Project(targetPoint, targetManhole.SpatialReference);
            var targetPolygon = GeometryUtils.CreateCirclePolygon(targetManhole, Math.Abs(targetManhole.X - targetPoint.X));
            GeometryUtils.Calibrate(targetPolygon, m_manholesClass);

            ISpatialFilter targetFilter = null;
            try
            {
                targetFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Format("{0}<>{1}", m_manholesClass.OIDFieldName, m_targetDescription.SelectedManholeOID), targetPolygon, m_manholesClass.ShapeFieldName,
                                                          esriSpatialRelEnum.esriSpatialRelIntersects);
                return GdbUtils.HasFeatures(m_manholesClass, targetFilter);
            }
            finally
            {
                CommonUtils.ReleaseComObject(targetFilter);
            }
        }

        #endregion

        #region InterruptionBlocker class

        /// <summary>
        /// Scoped guard used with a using block: construction sets the parent's NoInterruption flag
        /// and Dispose clears it, even when the guarded code throws.
        /// </summary>
        private class InterruptionBlocker : IDisposable
        {
            private SplitAndPasteTool m_parent;

            public InterruptionBlocker(SplitAndPasteTool parent)
            {
                m_parent = parent;
                m_parent.NoInterruption = true;
            }

            #region IDisposable Members

            public void Dispose()
            {
                m_parent.NoInterruption = false;
                m_parent = null;
            }

            #endregion
        }

        #endregion
    }
}
