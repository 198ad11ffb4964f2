/*
 * A map tool that turns a click or dragged rectangle into the ID of one feature of the currently
 * selected simulation time-series type, then lets a subclass show that feature's results.
 * OnClicked creates a rectangle selection that is handed this tool, and OnStopSelect receives the
 * finished geometry. A near-click is widened into a circle, the element's feature class is queried
 * with a spatial filter, and if several features match the user picks one in a dialog.
 * Deactivating breaks off a pending selection.
 */
namespace FOG.Project
{
    #region using directives

    using System;
    using System.Linq;
    using System.Windows.Forms;

    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Common.ArcGisSystem.MapSelection;
    using FOG.Interfaces;

    using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Geodatabase;

    #endregion

    /// <summary>
    /// Base class for Simulation Results Viewer Tools.
    /// </summary>
    public abstract class ResultViewerTool : FOGMxTool
    {
        /// <summary>
        /// Pixel radius of the circle used for a plain click; a third of it (4 with integer
        /// division) is the size below which a dragged rectangle counts as a click.
        /// </summary>
        private const int TOLERANCE_IN_PIXELS = 12;

        /// <summary>
        /// Caption that subclasses supply for the chooser dialog shown when more than one feature
        /// lies in the search area.
        /// </summary>
        protected abstract string ChooseSingleElementDialogCaption
        {
            get;
        }

        protected ResultViewerTool()
        {
            CurrentCursor = Cursors.Cross;
        }

        #region Overrides

        protected override void OnClicked()
        {
            // Each click of the tool starts a fresh rectangle selection bound to this tool.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
        }

        public override bool OnDeactivate()
        {
            if (m_mapSelection != null)
            {
                // Cancels a selection still in progress and drops it, so the next OnClicked starts
                // anew.
                m_mapSelection.BreakSelect();
                m_mapSelection = null;
            }

            return base.OnDeactivate();
        }

        protected override bool IsEnabled()
        {
            // Enabled only when a simulation and a chosen time-series type exist, since the search
            // relies on SelectedDescription.
            return
                base.IsEnabled() &&
                CurrentProject.Structure.Simulation != null &&
                CurrentProject.Structure.SimulationTimeSeriesTypes != null &&
                CurrentProject.Structure.SimulationTimeSeriesTypes.Count > 0 &&
                CurrentProject.Structure.SimulationTimeSeriesTypes.SelectedDescription != null;
        }

        public override void OnStopSelect(IGeometry selection)
        {
            // A cancelled chooser dialog arrives as OperationAbortedException and is ignored; any
            // other failure is reported only as a message.
            try
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    base.OnStopSelect(selection);

                    // The envelope centre is kept as the click point for ShowResultInfo,
                    // regardless of any circle built below.
                    var clickPoint = selection.Envelope.GetCenterPoint();
                    var searchArea = ConstructSearchArea(selection);
                    SelectResultsBySearchPolygon(searchArea, clickPoint);
                }
                finally
                {
                    // Restores the cursor even when the search throws or the user cancels.
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (OperationAbortedException)
            {
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.Message);
            }
        }

        private IGeometry ConstructSearchArea(IGeometry originalGeometry)
        {
            var envelope = originalGeometry.Envelope;
            var center = originalGeometry.Envelope.GetCenterPoint();

            // Measuring the corners in screen pixels makes the click test independent of map
            // scale.
            var upperLeft = Context.DefaultMapContext.GetMouseCoordFromMapPoint(envelope.UpperLeft);
            var lowerRight = Context.DefaultMapContext.GetMouseCoordFromMapPoint(envelope.LowerRight);

            // Example: a 3 by 2 pixel drag is under 4 on both axes and becomes a circle; a 5 by 2
            // drag is used as drawn.
            if ((Math.Abs(upperLeft.X - lowerRight.X) < TOLERANCE_IN_PIXELS / 3) &&
                (Math.Abs(upperLeft.Y - lowerRight.Y) < TOLERANCE_IN_PIXELS / 3))
            {
                var mousePoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(center);
                // A point 12 pixels to the right of the centre is projected into the centre's
                // spatial reference, so its distance to the centre is the circle radius in map
                // units.
                var pointRight = Context.DefaultMapContext.GetMapPointFromMouseCoord(mousePoint.X + TOLERANCE_IN_PIXELS, mousePoint.Y);
                GeometryUtils.Project(pointRight, center.SpatialReference);
                return GeometryUtils.CreateCirclePolygon(center, Math.Sqrt(Math.Pow(center.X - pointRight.X, 2) + Math.Pow(center.Y - pointRight.Y, 2)));
            }

            return originalGeometry;
        }

        private void SelectResultsBySearchPolygon(IGeometry selection, IPoint clickPoint)
        {
            // Each guard returns silently, so a missing type choice or class name just shows
            // nothing.
            if (CurrentProject.Structure.SimulationTimeSeriesTypes.CurrentIndex < 0)
            {
                return;
            }

            var selectedDescription = CurrentProject.Structure.SimulationTimeSeriesTypes.SelectedDescription;
            if (selectedDescription == null)
            {
                return;
            }

            var elementName = selectedDescription.ObjectClassName;
            if (string.IsNullOrEmpty(elementName))
            {
                return;
            }

            var fogElement = CurrentProject.Structure[elementName];

            selection.Project(fogElement.ESRIFeatureClass);

            var itemId = LocateNearestId(selection, fogElement);

            // itemId can be null when nothing matched, and subclasses receive it as is.
            ShowResultInfo(selectedDescription, itemId, clickPoint);
        }

        private string LocateNearestId(IGeometry selection, IFogElement fogElement)
        {
            // Stays null when the element, its object group or its ID field is missing, or when no
            // feature matches.
            string itemId = null;

            if (fogElement != null)
            {
                var elementObjectGroup = fogElement.FogObjectGroup;
                var elementIdFieldIndex = fogElement.Fields.FaceIDField.ESRIIndex;

                if (elementObjectGroup != null && elementIdFieldIndex > -1)
                {
                    var resultElements = new FogGroupObjectNamesList();

                    var selectionCopy = selection.CreateCopy();
                    // The projection is applied to selectionCopy, which becomes the filter
                    // geometry.
                    GeometryUtils.Project(selectionCopy, fogElement.ESRISpatialReference);

                    // Requests the listed fields, skips rows with a null ID and keeps features
                    // intersecting the search geometry.
                    var spatialFilter = GdbUtils.CreateSpatialFilter(
                        FOGCursor.MakeFieldsList(fogElement, true, true, fogElement.Fields.IDFieldName),
                        string.Format("{0} IS NOT NULL", fogElement.Fields.IDField.ESRIName),
                        selectionCopy,
                        fogElement.Fields.ShapeFieldName,
                        esriSpatialRelEnum.esriSpatialRelIntersects);

                    using (var searchCursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, spatialFilter, true))
                    {
                        // With an empty search geometry every returned feature is used; otherwise
                        // features with empty shapes are dropped. In both branches rows with an
                        // empty ID are skipped, and each remaining row becomes an object name
                        // built from its ID and OID.
                        var featuresAndIds = GeometryUtils.IsNullOrEmpty(selectionCopy) ?
                            searchCursor.Features.Select(x => new { feature = x, id = (string)x.GetRowValue(elementIdFieldIndex) }).Where(a => !string.IsNullOrEmpty(a.id)).Select(a => elementObjectGroup.CreateObjectName(a.id, a.feature.OID)) :
                            searchCursor.Features.Where(x => !GeometryUtils.IsNullOrEmpty(x.Shape)).Select(x => new { feature = x, id = (string)x.GetRowValue(elementIdFieldIndex) }).Where(a => !string.IsNullOrEmpty(a.id)).Select(a => elementObjectGroup.CreateObjectName(a.id, a.feature.OID));

                        foreach (var newName in featuresAndIds)
                        {
                            resultElements.Add(newName);
                        }
                    }

                    // The filter is released only after the cursor's using block has ended.
                    CommonUtils.ReleaseComObject(spatialFilter);
                    spatialFilter = null;

                    if (resultElements.Count == 0)
                    {
                        itemId = null;
                    }
                    else if (resultElements.Count == 1)
                    {
                        // A single match is taken without asking the user.
                        itemId = resultElements[0].ID;
                    }
                    else
                    {
                        // Several matches: the user chooses one in a modal dialog captioned by the
                        // subclass.
                        var objectNameSelection = new FOGObjectNameSelection();
                        objectNameSelection.Add(resultElements);
                        using (var intermediateIdentifyForm = new FOGIntermediateIdentifyForm(CurrentProject, objectNameSelection))
                        {
                            intermediateIdentifyForm.Text = ChooseSingleElementDialogCaption;
                            if (intermediateIdentifyForm.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
                            {
                                // Processes pending window messages after the dialog closes,
                                // before its selection is read.
                                System.Windows.Forms.Application.DoEvents();
                                // An OK without both a group name and an ID leaves itemId null.
                                if (!string.IsNullOrEmpty(intermediateIdentifyForm.SelectedGroupName) &&
                                    !string.IsNullOrEmpty(intermediateIdentifyForm.SelectedId))
                                {
                                    itemId = intermediateIdentifyForm.SelectedId;
                                }
                            }
                            else
                            {
                                // Any result other than OK aborts the whole selection;
                                // OnStopSelect catches this without showing a message.
                                throw new OperationAbortedException();
                            }
                        }
                    }
                }
            }

            return itemId;
        }

        /// <summary>
        /// Show result info for the selected item
        /// </summary>
        protected abstract void ShowResultInfo(IFogTimeSeriesDescription selectedDescription, string itemId, IPoint clickPoint);

        #endregion
    }
}
