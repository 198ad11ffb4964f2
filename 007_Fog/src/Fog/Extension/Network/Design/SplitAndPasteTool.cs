/*
 * Lets the user drag the free end of a network branch to a new place. A rectangle selection picks
 * either a manhole linked to exactly one pipe, or a pipe with a manhole ID on just one end.
 * OnStopSelect stores that pick in m_targetDescription and switches to split mode, where
 * OnMouseMove draws a rubber-band preview into the m_pipeNetwork and m_manholeNetwork scratch
 * geometries. OnMouseDown picks the split point, refuses it when another manhole is within 20
 * screen pixels, and otherwise runs Perform inside one workspace edit operation. Perform moves the
 * existing manhole or creates one, reshapes and re-measures the pipe, then either splits a crossed
 * pipe or derives the new manhole's levels. Escape, a finished click and deactivation all return
 * to select mode, and while a click is being processed InterruptionBlocker makes OnKeyDown ignore
 * keys.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project;
using Fog.Extension.Properties;

#endregion

namespace Fog.Extension.Network.Design
{
    /// <summary>
    /// A tool allowing manholes splitting.
    /// </summary>
    public abstract class SplitAndPasteTool : FogMxTool
    {
        #region const

        /// <summary>
        /// Screen distance tolerance.
        /// </summary>
        private const int TOLERANCE = 20;

        #endregion

        #region private fields

        /// <summary>
        /// Layer of a manholes.
        /// </summary>
        private IFeatureLayer m_manholesLayer;

        /// <summary>
        /// Manholes FeatureClass.
        /// </summary>
        private IFeatureClass m_manholesClass;

        /// <summary>
        /// The new manhole symbol.
        /// </summary>
        private ISymbol m_newManholeSymbol;

        /// <summary>
        /// Pipe layer.
        /// </summary>
        private IFeatureLayer m_pipesLayer;

        /// <summary>
        /// Pipe FeatureClass.
        /// </summary>
        private IFeatureClass m_pipesClass;

        /// <summary>
        /// The pipe symbol.
        /// </summary>
        private ISymbol m_pipeSymbol;

        /// <summary>
        /// A target description.
        /// </summary>
        private TargetDescription m_targetDescription;

        /// <summary>
        /// Manholes Network.
        /// </summary>
        private IPointCollection m_manholeNetwork;

        /// <summary>
        /// Pipes Network.
        /// </summary>
        private ISegmentCollection m_pipeNetwork;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the SplitAndPasteTool class.
        /// </summary>
        public SplitAndPasteTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Network.Design.res.SplitAndPasteTool.bmp";
            // ResetCaptionMessageTooltip is virtual, so this constructor call runs the most
            // derived override, which is the one below unless a subclass replaces it.
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_SplitAndPasteTool";
        }

        #endregion

        #region private properties

        /// <summary>
        /// Indicates whether interruptions are blocked.
        /// </summary>
        private bool NoInterruption { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Sets the caption, message and tooltip for this tool.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // Two overloads are called: the first takes only the single resource string, the
            // second passes three resource strings with the tooltip text in the middle.
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.SPLIT_AND_PASTE_TOOL);
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.SPLIT_AND_PASTE_TOOL,
                Resources.SPLIT_AND_PASTE_TOOL_TOOLTIP,
                Resources.SPLIT_AND_PASTE_TOOL
            );
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Provides the tool with a mechanism for indicating whether it should be enabled.
        /// </summary>
        /// <returns>Indicates whether this tool should be enabled.</returns>
        protected override bool IsEnabled()
        {
            // Check whether editing is being performed.
            if (base.IsEnabled())
            {
                // All the checks below must pass, because OnClicked reads ESRIFeatureLayer and
                // ESRIFeatureClass from both elements without testing them for null.
                if (Extension.Editor.IsEditingCurrentProject)
                {
                    // Get the pipe element.
                    IFogElement pipeElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];

                    // Get the manhole element.
                    IFogElement manholeElement = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];

                    // Check wheter elements are valid.
                    if (manholeElement != null && pipeElement != null
                        && manholeElement.ESRIFeatureClass != null && pipeElement.ESRIFeatureClass != null
                        && manholeElement.ESRIFeatureLayer != null && pipeElement.ESRIFeatureLayer != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deactivate the tool.
        /// </summary>
        /// <returns>True if tool is deactivated.</returns>
        public override bool OnDeactivate()
        {
            // The preview geometries are nulled first. InitializeSelectMode then clears
            // m_targetDescription, which OnMouseMove and OnMouseDown test before touching those
            // geometries.
            DeactivateNetwork();
            InitializeSelectMode();
            RefreshNetworkLayers();
            // All cached Fog objects in the project's object factory are released when the tool is
            // put away; the null check covers deactivation with no open project.
            if (CurrentProject != null)
                CurrentProject.Structure.ObjectGroupFactory.DisposeAllFogObjects();
            return true;
        }

        /// <summary>
        /// Handles click.
        /// </summary>
        protected override void OnClicked()
        {
            // Selection.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);

            // Set manholes.
            m_manholesLayer = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
            // Layers, classes and symbols are fetched once per activation and reused by every
            // later event; IsEnabled has already confirmed that both elements carry a class and a
            // layer.
            m_manholesClass = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass;
            // The layers' default symbols are used, so the preview drawn by DrawNetwork looks like
            // the stored features.
            m_newManholeSymbol = GraphicalUtils.GetDefaultSymbol(m_manholesLayer);

            // Set pipes.
            m_pipesLayer = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
            m_pipesClass = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureClass;
            m_pipeSymbol = GraphicalUtils.GetDefaultSymbol(m_pipesLayer);
            // Init.

            InitializeSelectMode();
        }

        /// <summary>
        /// Handles key press (in application main window).
        /// </summary>
        /// <param name="keyCode">The key code.</param>
        /// <param name="shift">The shiftkey.</param>
        public override void OnKeyDown(int keyCode, int shift)
        {
            // InterruptionBlocker sets this flag while OnMouseDown edits. A key arriving then, for
            // example while one of its message boxes is open, cannot reset the target and
            // selection under Perform.
            if (NoInterruption)
            {
                // ignore event
                return;
            }

            base.OnKeyDown(keyCode, shift);
            // Escape drops a pending target and returns to rectangle selection. The refresh
            // redraws both layers, so the selection highlight and the preview disappear.
            if (keyCode == (int) Keys.Escape)
            {
                // INIT
                InitializeSelectMode();
                RefreshNetworkLayers();
            }
        }

        /// <summary>
        /// Manages manhole selection.
        /// </summary>
        /// <param name="selection">The selection.</param>
        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                // calibrate selection geometry
                GeometryUtils.Calibrate(selection, m_manholesClass);

                // FindSelectedObject clears the previous target and map selection first and
                // returns null on any failure, so a failed lookup takes the else branch and
                // restarts selection.
                if ((m_targetDescription = FindSelectedObject(selection)) != null)
                {
                    // A negative OID marks a bare pipe end found by LocateTargetFromPipes, which
                    // has no manhole feature to redraw.
                    if (m_targetDescription.SelectedManholeOID >= 0)
                    {
                        // Refresh the manhole layer only if one of them has been selected. Otherwise the refresh is done on pipes.
                        Context.DefaultMapContext.Refresh(m_manholesLayer, esriViewDrawPhase.esriViewGeoSelection);
                    }
                    Context.DefaultMapContext.Refresh(m_pipesLayer, esriViewDrawPhase.esriViewGeoSelection);
                    // Split mode is entered only once a target exists; it turns off rectangle
                    // selection and creates the empty preview geometries that OnMouseMove fills.
                    InitializeSplitMode();
                }
                else
                    InitializeSelectMode();
            }
            catch (Exception e)
            {
                // Errors are reported with the full exception text, and the tool stays in whatever
                // mode it had reached.
                Context.ShowErrorMessage(e.ToString());
            }
        }

        /// <summary>
        /// Manages mouse move.
        /// </summary>
        /// <param name="button">The mouse button.</param>
        /// <param name="shift">The shift key.</param>
        /// <param name="x">The X.</param>
        /// <param name="y">The Y.</param>
        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            base.OnMouseMove(button, shift, x, y);

            // In select mode there is neither a target nor preview geometry, so only the base
            // handling runs.
            if (m_targetDescription == null)
                return;

            // Get map point.
            IPoint screenMapMousePoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            // The cursor is taken into the manholes class's spatial reference, the one
            // m_manholeNetwork was created in, before it goes into both previews.
            IPoint currentMousePointInManholeLayer =
                GeometryUtils.CopyAndProject<IPoint>(screenMapMousePoint, m_manholesClass);
            GeometryUtils.Calibrate(currentMousePointInManholeLayer, Context.FocusMap.SpatialReference);

            // A copy keeps the target's stored point out of the preview line.
            IPoint preceedingPipePoint = GeometryUtils.CreateCopy(m_targetDescription.PreceedingPipePoint);
            ILine line = GeometryUtils.CreateLine(preceedingPipePoint, currentMousePointInManholeLayer);

            // Refresh splitted pipes.
            if (m_pipeNetwork.SegmentCount != 0) m_pipeNetwork.RemoveSegments(0, 1, true);
            // The preview polyline holds at most one segment. The old segment is removed and the
            // new one, from the neighbouring pipe vertex to the cursor, is added; SegmentsChanged
            // tells the geometry its segments were edited in place.
            m_pipeNetwork.AddSegment((ISegment) line);
            m_pipeNetwork.SegmentsChanged();

            // Refresh splitted lined.
            if (m_manholeNetwork.PointCount != 0)
                m_manholeNetwork.UpdatePoint(0, currentMousePointInManholeLayer);
            else m_manholeNetwork.AddPoint(currentMousePointInManholeLayer);

            // Redraw network.
            DrawNetwork();
        }

        /// <summary>
        /// Manages mouse button pressure.
        /// </summary>
        /// <param name="button">The mouse button.</param>
        /// <param name="shift">The shift key.</param>
        /// <param name="x">The X.</param>
        /// <param name="y">The Y.</param>
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            base.OnMouseDown(button, shift, x, y);

            // Without a target nothing is edited and only the base handling runs.
            if (m_targetDescription == null)
                return;

            // NoInterruption stays true for this whole block, so OnKeyDown ignores keys; Dispose
            // resets the flag even when an exception escapes.
            using (new InterruptionBlocker(this))
            {
                // This stays null until an edit operation is started, so the catch blocks abort
                // only an operation that exists; a nearby-manhole warning never opens one.
                FogWorkspaceEditingOperation workspaceEditing = null;
                try
                {
                    IPoint mousePoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                    // The click point goes into the manholes class's spatial reference, and
                    // FindSplitPoint copies it and re-projects it into the pipes class.
                    IPoint mousePointInManholeLayer = GeometryUtils.CopyAndProject<IPoint>(mousePoint, m_manholesClass);

                    int splitPipeOID;
                    // splitPipeOID stays -1 unless the line from the pipe's neighbouring vertex to
                    // the click crosses another pipe; in that case it names the crossed pipe and
                    // splitPoint lies on the crossing.
                    IPoint splitPoint = FindSplitPoint(
                        GeometryUtils.CreateCopy(m_targetDescription.PreceedingPipePoint),
                        mousePointInManholeLayer, out splitPipeOID);

                    // The move is refused when any other manhole lies within TOLERANCE screen
                    // pixels of the split point, measured at the current map scale.
                    if (HasManholeNearby(splitPoint))
                    {
                        Context.ShowWarningMessage(FOG.Common.Properties.Resources.MANHOLE_IS_TOO_CLOSE);
                    }
                    else
                    {
                        // The edit operation is opened only after the checks that need no writes,
                        // and StopEditing ends it with the resource string as its label.
                        workspaceEditing = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);

                        workspaceEditing.StartEditing();

                        // Perform may throw, for example on a self-intersecting pipe. That skips
                        // StopEditing and lands in a catch block that aborts the operation.
                        Perform(splitPipeOID, splitPoint);

                        workspaceEditing.StopEditing(Resources.SPLIT_AND_PASTE_TOOLS);
                    }

                    // Both layers are redrawn after a finished edit and after a refused one, so
                    // the drawn preview gives way to the stored features.
                    RefreshNetworkLayers();

                    Context.DefaultMapContext.UpdateMapCacheIfRequired();
                }
                catch (NotApplicableDataException nadEx)
                {
                    // NotApplicableDataException is handled as a user-level problem: the open edit
                    // is rolled back and only the message is shown, as a warning.
                    if (workspaceEditing != null)
                        workspaceEditing.AbortEditing();

                    Context.ShowWarningMessage(nadEx.Message);
                }
                catch (Exception ex)
                {
                    // Any other failure also rolls back the open edit, but shows the full
                    // exception text as an error.
                    if (workspaceEditing != null)
                        workspaceEditing.AbortEditing();

                    Context.ShowErrorMessage(ex.ToString());
                }

                // Every click with a target ends in select mode, whether the split succeeded, was
                // refused or failed, so the next move needs a new selection.
                InitializeSelectMode();
            }
        }

        /// <summary>
        /// The action performed on the valid target.
        /// </summary>
        /// <param name="splitPipeOid">The split pipe OID.</param>
        /// <param name="splitPoint">The split point.</param>
        private void Perform(int splitPipeOid, IPoint splitPoint)
        {
            // Get FogObject tools.
            IFogObjectGroupFactory ofgFactory = CurrentProject.Structure.ObjectGroupFactory;
            // Both groups come from the project's object factory, and the objects fetched from
            // them are disposed at the end of this method.
            IFogObjectGroup pipesGroup = ofgFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);
            IFogObjectGroup manholesGroup = ofgFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

            // Get the pipe to be updated.
            IFogObject pipeObject = pipesGroup.GetObject(m_targetDescription.SelectedPipeOID);

            // Diameter and the level at the moved end are read before the geometry changes; they
            // are used only when a new manhole gets its levels below.
            double? pipeDiameter = (double?) pipeObject.GetValue(StructureConstants.Pipes.DIAMETER);
            // The level read is FROM or TO according to IsFromManholeSelected. The endpoint choice
            // below reduces to which polyline end was nearer the manhole: with the FROM end
            // selected but ToPoint nearer, co-oriented is false, and false XOR true makes the test
            // fail, so ToPoint moves to the split point.
            double? pipeLevel = GetPipeLevel(pipeObject, m_targetDescription.IsFromManholeSelected);

            // Get the polyline of the selected pipe.
            IPolyline selectedPipePolyline = m_targetDescription.SelectedPipeLine;

            // Update the polyline.
            if (!(m_targetDescription.IsPipeGeometryCoOriented ^ m_targetDescription.IsFromManholeSelected))
                selectedPipePolyline.FromPoint =
                    GeometryUtils.CopyAndProject<IPoint>(splitPoint, m_pipesClass);
            else
                selectedPipePolyline.ToPoint =
                    GeometryUtils.CopyAndProject<IPoint>(splitPoint, m_pipesClass);

            // The check runs on the reshaped copy before anything is stored, and its exception
            // aborts the whole edit in OnMouseDown.
            AssertPolylineHasNoSelfIntersecting(selectedPipePolyline);

            // Get and update the manhole to be selected or dummy manhole.
            // Note that one of the two should not be null.
            IFogObject manholeToBeSelected = m_targetDescription.SelectedManholeOID >= 0
                ? manholesGroup.GetObject(m_targetDescription.SelectedManholeOID)
                : null;

            // At most one branch applies: IsManholeDummy comes from a negative manhole OID, which
            // is also exactly when manholeToBeSelected stays null.
            if (manholeToBeSelected != null)
            {
                // The existing manhole keeps its OID and links; only its point moves to the split
                // point, projected into the manholes class.
                manholeToBeSelected.Geometry = GeometryUtils.CopyAndProject<IPoint>(splitPoint, m_manholesClass);
                manholesGroup.StoreObject(manholeToBeSelected);
            }
            else if (m_targetDescription != null && m_targetDescription.IsManholeDummy)
            {
                // A bare pipe end gets a new manhole at the split point. The pipe's empty FROM or
                // TO manhole ID, chosen by IsFromManholeSelected, is then pointed at that manhole.
                int newManholeOid = CurrentProject.Structure.Network.CreateManholeUnsafe(splitPoint);
                manholeToBeSelected = manholesGroup.GetObject(newManholeOid);

                if (m_targetDescription.IsFromManholeSelected)
                    pipeObject.SetValue(StructureConstants.Pipes.FROM_MANHOLE_ID, manholeToBeSelected.ID);
                else
                    pipeObject.SetValue(StructureConstants.Pipes.TO_MANHOLE_ID, manholeToBeSelected.ID);
            }

            // Store the selected pipe.
            pipeObject.Geometry = selectedPipePolyline;
            // Length is recomputed from the reshaped geometry before the store, so the attribute
            // matches the shape.
            UpdatePipeLength(pipeObject);
            // After this store, if the new point lies on a crossed pipe, the network splits that
            // pipe by the manhole. Otherwise only a new manhole gets levels from the moved pipe
            // end, and a moved existing manhole with no crossing keeps its levels.
            pipesGroup.StoreObject(pipeObject);

            // Serf levels.
            if (splitPipeOid >= 0)
                CurrentProject.Structure.Network.SplitPipeByManhole(splitPipeOid, manholeToBeSelected.OID);
            else if (m_targetDescription.IsManholeDummy)
            {
                // Calculate manhole levels and update.
                double? bottom, top;
                // The network's pipe level type decides whether the stored pipe level is read as
                // the bottom, the centre or the crown of the pipe.
                CalculateTopAndBottomOfPipe(
                    pipeLevel, pipeDiameter, CurrentProject.Structure.Network.PipeLevelType, out top, out bottom);
                // Levels are written after the manhole was created and fetched earlier in this
                // method, so it is stored again.
                SetManholeLevels(manholeToBeSelected, top, bottom);
                manholesGroup.StoreObject(manholeToBeSelected);
            }

            // Releases the two cached objects this method fetched from their groups.
            pipesGroup.DisposeObject(pipeObject.OID);
            manholesGroup.DisposeObject(manholeToBeSelected.OID);
        }

        /// <summary>
        /// Asserts the polyline has no self intersecting.
        /// </summary>
        /// <param name="polyline">The polyline.</param>
        /// <exception cref="FOGException"></exception>
        private void AssertPolylineHasNoSelfIntersecting(IPolyline polyline)
        {
            // Clone geometry.
            IPolyline polylineToSimplify = GeometryUtils.CreateCopy(polyline);
            // The check works on a copy because Simplify changes its input. A pipe whose
            // simplified form has more than one part counts as self-intersecting.
            if (polylineToSimplify != null)
            {
                // Correct self intersections.
                IGeometryCollection geometryCollection =
                    GeometryUtils.Simplify(polylineToSimplify, true) as IGeometryCollection;
                if (geometryCollection != null && geometryCollection.GeometryCount > 1)
                {
                    // The user sees a warning, and the exception then stops Perform before
                    // anything has been stored.
                    Context.ShowWarningMessage(Resources.PIPE_HAS_SELF_INTERSECTION_MESSAGE);
                    throw new FOGException(Resources.PIPE_HAS_SELF_INTERSECTION_MESSAGE);
                }
            }
        }

        /// <summary>
        /// Calculates the top and bottom of pipe.
        /// </summary>
        /// <param name="pipeLevel">The pipeLevel.</param>
        /// <param name="pipeDiameter">The pipe diameter.</param>
        /// <param name="pipeAssignmentType">Type of the pipe assignment.</param>
        /// <param name="top">The out top.</param>
        /// <param name="bottom">The out bottom.</param>
        private void CalculateTopAndBottomOfPipe(
            double? pipeLevel, double? pipeDiameter,
            PipeLevelLocationType pipeAssignmentType,
            out double? top, out double? bottom)
        {
            // Both outputs start as null. A missing level leaves both null, and a missing diameter
            // leaves at most the level's own side set.
            top = bottom = default(double?);

            if (pipeLevel.HasValue)
            {
                if (pipeAssignmentType == PipeLevelLocationType.Bottom)
                    bottom = pipeLevel;
                else if (pipeAssignmentType == PipeLevelLocationType.Crown)
                    top = pipeLevel;

                if (pipeDiameter.HasValue)
                {
                    switch (pipeAssignmentType)
                    {
                        // Crown: level 100.0 with diameter 0.5 gives top 100.0 and bottom 99.5.
                        case PipeLevelLocationType.Crown:
                            bottom = top - pipeDiameter;
                            break;

                        // Center: level 100.0 with diameter 0.5 gives bottom 99.75 and top 100.25;
                        // with no diameter, a centre level sets neither value.
                        case PipeLevelLocationType.Center:
                            bottom = pipeLevel - (pipeDiameter / 2);
                            top = pipeLevel + (pipeDiameter / 2);
                            break;

                        // Bottom: level 100.0 with diameter 0.5 gives bottom 100.0 and top 100.5.
                        case PipeLevelLocationType.Bottom:
                            top = bottom + pipeDiameter;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the pipe's FROM or TO level. The result is null when the stored value is
        /// double.MinValue or the matching status marks it as calculated, so only levels with a
        /// non-calculated status reach a new manhole.
        /// </summary>
        private double? GetPipeLevel(IFogObject pipeObject, bool fromLevel)
        {
            double? value =
                FogValuesConverter.ToDouble(fromLevel
                    ? pipeObject.GetValue(StructureConstants.Pipes.FROM_LEVEL)
                    : pipeObject.GetValue(StructureConstants.Pipes.TO_LEVEL));

            if ((double.MinValue.Equals(value)) ||
                (FogValuesConverter.ToMeasurementType(
                     fromLevel
                         ? pipeObject.GetValue(StructureConstants.Pipes.FROM_STATUS)
                         : pipeObject.GetValue(StructureConstants.Pipes.TO_STATUS))) ==
                fogMeasurementTypes.fogMeasurementCalculated)
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Measures a copy of the pipe in the project's calculation spatial reference, so the
        /// stored shape is not reprojected. The length is rounded to the network level precision
        /// setting: 12.3456 with precision 2 becomes 12.35, and Math.Round sends exact midpoints to
        /// the even digit.
        /// </summary>
        private void UpdatePipeLength(IFogObject pipeObject)
        {
            double length =
                ((IPolyline)
                 GeometryUtils.Project(GeometryUtils.CreateCopy(pipeObject.Geometry),
                     CurrentProject.Structure.CalculationSpatialReference)).Length;
            length = Math.Round(length, CurrentProject.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision);
            pipeObject.SetValue(StructureConstants.Pipes.LENGTH, length);
        }

        /// <summary>
        /// Turns MinValue and MaxValue sentinels into null, then writes each level without
        /// validation together with its status. A null level is stored as 0 with status 3; a real
        /// level is stored as itself with status 2.
        /// </summary>
        private void SetManholeLevels(IFogObject manholeObject, double? topLevel, double? bottomLevel)
        {
            if (topLevel == double.MinValue || topLevel == double.MaxValue)
                topLevel = null;

            if (bottomLevel == double.MinValue || bottomLevel == double.MaxValue)
                bottomLevel = null;

            manholeObject.SetValueNoValidation(StructureConstants.Manholes.BOTTOM_LEVEL, bottomLevel.GetValueOrDefault());
            manholeObject.SetValueNoValidation(StructureConstants.Manholes.BOTTOM_STATUS, bottomLevel.HasValue ? (short) 2/*Confirmed*/ : (short) 3/*Missing*/);
            manholeObject.SetValueNoValidation(StructureConstants.Manholes.TOP_LEVEL, topLevel.GetValueOrDefault());
            manholeObject.SetValueNoValidation(StructureConstants.Manholes.TOP_STATUS, topLevel.HasValue ? (short) 2/*Confirmed*/ : (short) 3/*Missing*/);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Initializes the mode.
        /// </summary>
        private void InitializeSelectMode()
        {
            // Any failure while resetting is swallowed, so Escape, deactivation and the end of a
            // click cannot throw from here.
            try
            {
                // A fresh rectangle selection object restores the selection that
                // InitializeSplitMode turned off by nulling m_mapSelection.
                m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
                ClearSelectionObject();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initializes the mode.
        /// </summary>
        private void InitializeSplitMode()
        {
            // deactivate selection.
            m_mapSelection = null;

            // Init network.
            m_pipeNetwork = new PolylineClass();
            // The empty preview geometries take the spatial reference of their layer's class,
            // matching the points that OnMouseMove puts into them.
            GeometryUtils.Project((IGeometry) m_pipeNetwork, m_pipesClass);
            m_manholeNetwork = new MultipointClass();
            GeometryUtils.Project((IGeometry) m_manholeNetwork, m_manholesClass);
        }

        /// <summary>
        /// Refreshes the networks layers.
        /// </summary>
        protected virtual void RefreshNetworkLayers()
        {
            // Virtual, so a subclass can change what is redrawn; it runs after each click with a
            // target, on Escape and on deactivation.
            Context.DefaultMapContext.Refresh(m_manholesLayer, true);
            Context.DefaultMapContext.Refresh(m_pipesLayer, true);
        }

        /// <summary>
        /// Deactivates the network.
        /// </summary>
        private void DeactivateNetwork()
        {
            m_manholeNetwork = null;
            m_pipeNetwork = null;
        }

        /// <summary>
        /// Redraws the network.
        /// </summary>
        private void DrawNetwork()
        {
            // The screen is updated before drawing so the previous preview is not left behind. The
            // preview is drawn from copies projected to the focus map, which leaves the scratch
            // geometries in their layer references.
            Context.DefaultMapContext.UpdateScreen();

            IGeometry networkMH = GeometryUtils.CreateCopy((IGeometry) m_manholeNetwork);
            IGeometry networkPIPES = GeometryUtils.CreateCopy((IGeometry) m_pipeNetwork);

            GeometryUtils.Project(networkMH, Context.FocusMap);
            GeometryUtils.Project(networkPIPES, Context.FocusMap);

            // Draw network.
            Context.DefaultMapContext.DrawGeometry(networkPIPES, m_pipeSymbol);
            // The manhole point is drawn after the pipe line, so it sits on top.
            Context.DefaultMapContext.DrawGeometry(networkMH, m_newManholeSymbol);
        }

        /// <summary>
        /// Clears the selection object.
        /// </summary>
        private bool ClearSelectionObject()
        {
            // Returns false only when clearing the map selection throws. m_targetDescription is
            // nulled before that call, so the target is dropped either way.
            bool isCleared = true;

            try
            {
                m_targetDescription = null;
                ClearSelectionOnMap();
            }
            catch (Exception)
            {
                isCleared = false;
            }

            return isCleared;
        }

        /// <summary>
        /// Finds the selected object.
        /// </summary>
        /// <param name="selection">The selection.</param>
        private TargetDescription FindSelectedObject(IGeometry selection)
        {
            TargetDescription targetDescription = null;

            try
            {
                // A new target is searched only after the old selection was cleared, so a failed
                // clear yields null instead of a second highlighted target.
                if (ClearSelectionObject())
                {
                    targetDescription = GetSelectedManholeWithOnePipe(selection);

                    // The found pipe, and the manhole if there is one, are selected so that
                    // OnStopSelect's refresh shows them highlighted.
                    if (targetDescription != null)
                        SetSelectionOnMap(targetDescription);
                }
            }
            catch (Exception)
            {
            }

            // Null also comes back when any step above threw, because the exception is swallowed.
            return targetDescription;
        }

        /// <summary>
        /// Gets the selected manhole. This manhole is connected to only one pipe.
        /// </summary>
        /// <param name="selection">The selection.</param>
        /// <returns>The target or null.</returns>
        private TargetDescription GetSelectedManholeWithOnePipe(IGeometry selection)
        {
            TargetDescription targetDescription = null;

            try
            {
                // The selection is copied because both locators project it in place. Manholes are
                // tried first, and pipes are searched only when no manhole qualifies.
                selection = GeometryUtils.CreateCopy(selection);

                targetDescription = LocateTargetFromManholes(selection) ?? LocateTargetFromPipes(selection);
            }
            catch (Exception)
            {
            }

            return targetDescription;
        }

        /// <summary>
        /// Locates target described by a selection, that is within the manholes layer bounds.
        /// </summary>
        /// <param name="selection">The selection.</param>
        /// <returns>The target or null.</returns>
        private TargetDescription LocateTargetFromManholes(IGeometry selection)
        {
            TargetDescription targetDescription = null;

            // The selection is projected into the manholes class so that the spatial filter
            // compares geometries in the same reference.
            GeometryUtils.Project(selection, m_manholesClass);

            // Creates the spatial filter.
            ISpatialFilter spatialFilter =
                GdbUtils.CreateSpatialFilter(
                    string.Empty, string.Empty, selection, m_manholesClass.ShapeFieldName,
                    esriSpatialRelEnum.esriSpatialRelIntersects);

            // The cursor yields manholes that intersect the selection, and the loop stops at the
            // first one that qualifies, so with several in the rectangle the cursor order decides.
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_manholesClass, spatialFilter, true))
            {
                IFogObjectGroupFactory ofgFactory = CurrentProject.Structure.ObjectGroupFactory;
                IFogObjectGroup manholeGroup = ofgFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

                foreach (IFeature manholeFeature in cursor.Features)
                {
                    IFogObject manholeObject = manholeGroup.GetObject(manholeFeature);

                    IList<IFogObject> associatedObject =
                        manholeObject.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);

                    // Manholes with no pipe, or with two or more, are skipped; only an end of the
                    // network is accepted.
                    if (associatedObject.Count == 1)
                    // The manhole is connected to one pipe and only one.
                    {
                        IFogObject pipeObject = associatedObject[0];

                        // Pipe not deleted.
                        if (associatedObject[0].Status != FogObjectStatus.Deleted)
                        {
                            // Copies keep later changes to the target's geometry, such as Perform
                            // moving a pipe endpoint, from reaching the objects' shapes before
                            // Perform stores them.
                            IPoint selectedManholePoint =
                                GeometryUtils.CreateCopy(manholeObject.Geometry) as IPoint;

                            IPolyline selectedPipePolyline =
                                GeometryUtils.CreateCopy(pipeObject.Geometry) as IPolyline;

                            // True when the manhole's ID equals the pipe's FROM_MANHOLE_ID,
                            // meaning the pipe starts at this manhole by its attributes, whatever
                            // its drawn direction.
                            targetDescription = new TargetDescription(
                                manholeObject.OID, pipeObject.OID, selectedManholePoint, selectedPipePolyline)
                            {
                                IsFromManholeSelected =
                                    manholeObject.ID ==
                                    pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID) as string
                            };

                            bool isPipeGeometryCoOriented;
                            IPoint preceedingPipePoint;
                            // The nearer polyline end, not the attribute direction, decides which
                            // vertex counts as preceding the manhole.
                            AnalyzeInitialPipeAndManholeGeometries(selectedManholePoint, selectedPipePolyline,
                                targetDescription.IsFromManholeSelected,
                                out isPipeGeometryCoOriented, out preceedingPipePoint);

                            targetDescription.IsPipeGeometryCoOriented = isPipeGeometryCoOriented;
                            targetDescription.PreceedingPipePoint = preceedingPipePoint;

                            break;
                        }
                    }
                }
            }

            return targetDescription;
        }

        /// <summary>
        /// Locates target described by a selection, that is outside the manholes layer bounds.
        /// </summary>
        /// <param name="selection">The selection.</param>
        /// <returns>The target or null.</returns>
        private TargetDescription LocateTargetFromPipes(IGeometry selection)
        {
            TargetDescription targetDescription = null;

            GeometryUtils.Project(selection, m_pipesClass);

            // Creates the spatial filter.
            ISpatialFilter spatialFilter =
                GdbUtils.CreateSpatialFilter(
                    string.Empty, string.Empty, selection, m_pipesClass.ShapeFieldName,
                    esriSpatialRelEnum.esriSpatialRelIntersects);

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_pipesClass, spatialFilter, true))
            {
                IFogObjectGroupFactory ofgFactory = CurrentProject.Structure.ObjectGroupFactory;
                IFogElement pipeElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogObjectGroup pipeGroup = ofgFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);

                foreach (IFeature pipeFeature in cursor.Features)
                {
                    string fromManholeId = (string)GdbUtils.GetRowValue(
                        pipeFeature, pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_MANHOLE_ID));

                    // A pipe qualifies when exactly one of its manhole IDs is null or empty: FROM
                    // "A" with an empty TO qualifies, while both set or both empty do not.
                    string toManholeId = (string)GdbUtils.GetRowValue(
                        pipeFeature, pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.TO_MANHOLE_ID));

                    // One of two should be null or empty.
                    if (string.IsNullOrEmpty(fromManholeId) ^ string.IsNullOrEmpty(toManholeId))
                    {
                        // The pipe's associated manholes are read, and the first entry is taken as
                        // the manhole at the linked end.
                        IFogObject pipeObject = pipeGroup.GetObject(pipeFeature);

                        IList<IFogObject> associatedObject =
                            pipeObject.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);

                        IPoint manholePoint = associatedObject[0].Geometry as IPoint;

                        IPolyline selectedPipePolyline = (IPolyline) pipeFeature.ShapeCopy;

                        // Which endpoint becomes the free end depends on
                        // GeometryUtils.IsPolylineDirectionFromTo for the pipe and the existing
                        // manhole's point. The chosen point is then copied so it is independent of
                        // the pipe shape.
                        IPoint manholeLocationPoint =
                            GeometryUtils.IsPolylineDirectionFromTo(selectedPipePolyline,
                                manholePoint, null)
                                ? selectedPipePolyline.ToPoint
                                : selectedPipePolyline.FromPoint;

                        manholeLocationPoint = GeometryUtils.CreateCopy(manholeLocationPoint);

                        // OID -1 marks a manhole-less end, which sets IsManholeDummy.
                        // IsFromManholeSelected is true when the existing manhole is the pipe's TO
                        // manhole, so the free FROM end is the one Perform later links to a new
                        // manhole.
                        targetDescription = new TargetDescription(
                            -1, pipeFeature.OID, manholeLocationPoint, selectedPipePolyline)
                        {IsFromManholeSelected = associatedObject[0].ID == toManholeId};

                        bool isPipeGeometryCoOriented;
                        IPoint preceedingPipePoint;
                        AnalyzeInitialPipeAndManholeGeometries(manholeLocationPoint, selectedPipePolyline,
                            targetDescription.IsFromManholeSelected,
                            out isPipeGeometryCoOriented, out preceedingPipePoint);

                        targetDescription.IsPipeGeometryCoOriented = isPipeGeometryCoOriented;
                        targetDescription.PreceedingPipePoint = preceedingPipePoint;

                        // The first qualifying pipe in cursor order wins.
                        break;
                    }
                }
            }

            return targetDescription;
        }

        /// <summary>
        /// Analyzes the initial pipe geometry.
        /// </summary>
        private void AnalyzeInitialPipeAndManholeGeometries(IPoint manholePoint, IPolyline pipeLine,
            bool isFromManholeSelected, out bool isPipeGeometryCoOriented, out IPoint preceedingPipePoint)
        {
            // A tie counts as FROM being nearer. Co-oriented means the nearer end is also the
            // attribute end: FROM selected with FromPoint nearer gives true, while TO selected
            // with FromPoint nearer gives false.
            bool isFromCloser =
                GeometryUtils.GetDistanceBetweenTwoPoints(manholePoint, pipeLine.FromPoint) <=
                GeometryUtils.GetDistanceBetweenTwoPoints(manholePoint, pipeLine.ToPoint);
            isPipeGeometryCoOriented = !(isFromManholeSelected ^ isFromCloser);
            preceedingPipePoint = null;
            IPointCollection wrappedLine = pipeLine as IPointCollection;

            // The preceding point is the vertex next to the nearer end, Point[1] from the start or
            // Point[count - 2] from the end; on a two-vertex pipe that is the far endpoint. With
            // fewer than two points it stays null.
            if ((wrappedLine != null) && (wrappedLine.PointCount >= 2))
                if (isFromCloser)
                    preceedingPipePoint = wrappedLine.Point[1];
                else
                    preceedingPipePoint = wrappedLine.Point[wrappedLine.PointCount - 2];
        }

        /// <summary>
        /// Clears the selection on map.
        /// </summary>
        private void ClearSelectionOnMap()
        {
            Context.DefaultMapContext.ClearSelection(m_manholesLayer);
            Context.DefaultMapContext.ClearSelection(m_pipesLayer);
        }

        /// <summary>
        /// Sets the selection on map.
        /// </summary>
        /// <param name="targetDescription">The target description.</param>
        private void SetSelectionOnMap(TargetDescription targetDescription)
        {
            if (targetDescription == null)
                return;

            // A manhole is selected only for a real one; a bare pipe end has OID -1. The pipe is
            // always selected.
            if (targetDescription.SelectedManholeOID >= 0)
                Context.DefaultMapContext.SelectFeature(m_manholesLayer, targetDescription.SelectedManholeOID, false);

            Context.DefaultMapContext.SelectFeature(m_pipesLayer, targetDescription.SelectedPipeOID, false);
        }

        /// <summary>
        /// Finds a split point that is as far from the line
        /// than other pipes from the network.
        /// </summary>
        /// <param name="fromLinePoint">From line point.</param>
        /// <param name="toLinePoint">To line point.</param>
        /// <param name="splittedPipeOid">OID of artificially splitted pipe.</param>
        /// <returns>The split point.</returns>
        private IPoint FindSplitPoint(IPoint fromLinePoint, IPoint toLinePoint, out int splittedPipeOid)
        {
            // -1 is the result for no crossing, which Perform reads as no pipe to split.
            splittedPipeOid = -1;

            // Prepare the intersection line.
            IPolyline lineInSpatialReference = new PolylineClass();
            // The probe line is built in the pipes class's spatial reference, so it can be
            // intersected directly with pipe shapes read from that class.
            lineInSpatialReference.SpatialReference = GdbUtils.GetSpatialReference(m_pipesClass);

            // Copies protect the caller's points from the in-place projection below.
            fromLinePoint = GeometryUtils.CreateCopy(fromLinePoint);
            toLinePoint = GeometryUtils.CreateCopy(toLinePoint);

            GeometryUtils.Project(fromLinePoint, m_pipesClass);
            GeometryUtils.Project(toLinePoint, m_pipesClass);

            ILine line = GeometryUtils.CreateLine(fromLinePoint, toLinePoint);
            ((ISegmentCollection) lineInSpatialReference).AddSegment((ISegment) line);

            // Find the split point. 
            const double INITIAL_AS_FAR_AS_POSSIBLE = 0.0;
            double asFarAsPossible = INITIAL_AS_FAR_AS_POSSIBLE;
            IPoint splitPoint = null;

            // This attribute clause excludes the target pipe itself, for example OBJECTID<>42, so
            // the pipe being moved never counts as a crossing.
            const string NOT_SELECTED_PIPE_OID = "{0}<>{1}";

            ISpatialFilter spatialFilter =
                GdbUtils.CreateSpatialFilter(
                    string.Empty, string.Format(
                        NOT_SELECTED_PIPE_OID, m_pipesClass.OIDFieldName, m_targetDescription.SelectedPipeOID),
                    lineInSpatialReference, m_pipesClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_pipesClass, spatialFilter, true))
            {
                foreach (IFeature pipeFeature in cursor.Features)
                {
                    IGeometry pipeLine = pipeFeature.ShapeCopy;

                    // A 0-dimension intersection returns the crossing points as a point set, which
                    // is read through IGeometryCollection.
                    IGeometry intersectionPoints =
                        ((ITopologicalOperator) lineInSpatialReference).Intersect(pipeLine, esriGeometryDimension.esriGeometry0Dimension);

                    if (!GeometryUtils.IsNullOrEmpty(intersectionPoints)
                        && intersectionPoints is IGeometryCollection)
                    {
                        IGeometryCollection intersectionPointsCollection =
                            intersectionPoints as IGeometryCollection;

                        double distance = 0.0;
                        double distanceAlongCurve = 0.0;
                        bool ifPointWasRight = false;

                        for (int i = 0; i < intersectionPointsCollection.GeometryCount; i++)
                        {
                            IPoint intersectionPoint =
                                (IPoint) intersectionPointsCollection.get_Geometry(i);

                            IPoint pipeProjectedPoint = new PointClass();

                            // With asRatio true, ArcObjects' QueryPointAndDistance puts the
                            // position along the probe line, as a fraction of its length, into the
                            // first ref argument (held in distance), and the perpendicular offset
                            // into the second; pipeProjectedPoint receives the matching point on
                            // the line.
                            lineInSpatialReference
                                .QueryPointAndDistance(esriSegmentExtension.esriNoExtension, intersectionPoint, true,
                                    pipeProjectedPoint,
                                    ref distance, ref distanceAlongCurve, ref ifPointWasRight);

                            // Keeps the crossing farthest along the line from the pipe vertex
                            // toward the click. On a 10 m line, crossings at 3 m and 7 m give 0.3
                            // and 0.7, so 0.7 wins; a crossing at ratio 0 is never taken because
                            // the comparison starts strictly from 0.0.
                            if (distance > asFarAsPossible)
                            {
                                asFarAsPossible = distance;
                                splitPoint = pipeProjectedPoint;
                                splittedPipeOid = pipeFeature.OID;
                            }
                        }
                    }
                }
            }

            // With no crossing, the click point itself, already projected into the pipes class, is
            // used.
            if (splitPoint == null)
                splitPoint = toLinePoint;

            return splitPoint;
        }

        /// <summary>
        /// Turns TOLERANCE screen pixels into a map radius at the current scale. The point goes to
        /// screen coordinates, is shifted 20 pixels right and comes back, and the X difference is
        /// the radius; at 0.5 map units per pixel the circle has radius 10. Any other manhole
        /// inside the circle makes the result true.
        /// </summary>
        private bool HasManholeNearby(IPoint targetManhole)
        {
            System.Drawing.Point targetInScreenUnits = Context.DefaultMapContext.GetMouseCoordFromMapPoint(targetManhole);
            IPoint circlePoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(
                targetInScreenUnits.X + TOLERANCE, targetInScreenUnits.Y);

            // The shifted point is brought into the split point's reference, so the X difference
            // is in the same units as the circle centre.
            GeometryUtils.Project(circlePoint, targetManhole.SpatialReference);

            // The radius is taken as an absolute value, so it stays positive whatever direction
            // the map's X axis runs on screen.
            IPolygon bounds = GeometryUtils.CreateCirclePolygon(targetManhole,
                Math.Abs(targetManhole.X - circlePoint.X));

            GeometryUtils.Calibrate(bounds, m_manholesClass);

            ISpatialFilter spatialFilter = null;
            try
            {
                // The target manhole is excluded because it is the one being moved; for a bare
                // pipe end the compared OID is -1.
                const string NOT_SELECTED_MH_OID = "{0}<>{1}";

                spatialFilter =
                    GdbUtils.CreateSpatialFilter(
                        string.Empty,
                        string.Format(NOT_SELECTED_MH_OID, m_manholesClass.OIDFieldName,
                            m_targetDescription.SelectedManholeOID),
                        bounds,
                        m_manholesClass.ShapeFieldName,
                        esriSpatialRelEnum.esriSpatialRelIntersects);

                return GdbUtils.HasFeatures(m_manholesClass, spatialFilter);
            }
            finally
            {
                // The filter's COM object is released even when the query throws, and the return
                // value is computed before the finally block runs.
                CommonUtils.ReleaseComObject(spatialFilter);
            }
        }

        #endregion

        #region internal classes

        /// <summary>
        /// Describes a target for splitting.
        /// </summary>
        private class TargetDescription
        {
            #region constructor

            /// <summary>
            /// Holds one selection's pick: the manhole OID (-1 for a bare pipe end), the pipe OID
            /// and copies of their shapes. The locating methods then set the orientation flags and
            /// PreceedingPipePoint.
            /// </summary>
            public TargetDescription(int manholeOid, int pipeOid, IPoint manholePoint, IPolyline pipePolyline)
            {
                SelectedManholeOID = manholeOid;
                SelectedPipeOID = pipeOid;
                SelectedPipeLine = pipePolyline;
                SelectedManholePoint = manholePoint;
                // A negative manhole OID is the only thing that makes the target a dummy.
                IsManholeDummy = manholeOid < 0;
            }

            #endregion

            public int SelectedManholeOID { get; set; }

            public int SelectedPipeOID { get; set; }

            public IPoint SelectedManholePoint { get; set; }

            /// <summary>
            /// Vertex next to the moved pipe end; both the preview line and the split probe line
            /// start here.
            /// </summary>
            public IPoint PreceedingPipePoint { get; set; }

            public IPolyline SelectedPipeLine { get; set; }

            /// <summary>
            /// True when the moved end is the pipe's FROM end by its attributes.
            /// </summary>
            public bool IsFromManholeSelected { get; set; }

            public bool IsManholeDummy { get; set; }

            /// <summary>
            /// True when the nearer polyline end matches the attribute end, as worked out in
            /// AnalyzeInitialPipeAndManholeGeometries.
            /// </summary>
            public bool IsPipeGeometryCoOriented { get; set; }
        }

        /// <summary>
        /// A helper structure that blocks the application level events.
        /// </summary>
        private class InterruptionBlocker : IDisposable
        {
            #region private fields

            /// <summary>
            /// The parent.
            /// </summary>
            private SplitAndPasteTool m_parent;

            #endregion

            /// <summary>
            /// Meant for a using block: construction sets the parent's NoInterruption flag, and
            /// Dispose clears it.
            /// </summary>
            public InterruptionBlocker(SplitAndPasteTool parent)
            {
                m_parent = parent;
                m_parent.NoInterruption = true;
            }

            public void Dispose()
            {
                m_parent.NoInterruption = false;
                m_parent = null;
            }
        }

        #endregion
    }
}
