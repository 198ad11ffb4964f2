/*
 * Base class for map tools that let the user pick one pipe and then run an action that a subclass
 * defines. A click starts a rectangle selection. When it ends, OnStopSelect rejects line-shaped
 * areas, turns a point click into a small circle, finds matching pipes through FindSelectedPipes
 * and, if several match, lets the user choose one. Subclasses supply only DoActionWithPipe, which
 * receives the chosen pipe's feature OID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using FOG.Project;


using DialogResult = System.Windows.Forms.DialogResult;

namespace FOG.Extension.Network
{
    public abstract class BaseSinglePipeBasedTool : FOG.Common.FOGMxTool
    {
        protected override void OnClicked()
        {
            // A new selection object is created on every click with this tool passed in;
            // OnDeactivate is what cancels and drops it.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
        }


        /// <summary>
        /// Returns the names of pipes that the spatial filter matches against the given area, and
        /// never returns null. The list is empty when the pipes element, its object group or its
        /// face ID field is missing. If anything inside the try throws, names already added are
        /// kept.
        /// </summary>
        protected virtual IFOGGroupObjectNamesList FindSelectedPipes(IGeometry selection)
        {
            IFOGGroupObjectNamesList result = new FogGroupObjectNamesList();
            IFogElement pipesElementObject = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            if (pipesElementObject != null)
            {
                IFogObjectGroup pipObjectGroup = pipesElementObject.FogObjectGroup;
                int idFieldIndex = pipesElementObject.Fields.FaceIDField.ESRIIndex;
                // A negative index is treated as no face ID field, and no query is run.
                if (pipObjectGroup != null && idFieldIndex > - 1)
                {
                    try
                    {
                        IGeometry polygon = selection.CreateCopy();
                        polygon.Project(pipesElementObject.ESRISpatialReference);
                        var filter = GdbUtils.CreateSpatialFilter(
                            FOGCursor.MakeFieldsList(pipesElementObject, true, true, pipesElementObject.Fields.IDFieldName),
                            string.Format("{0} IS NOT NULL", pipesElementObject.Fields.IDField.ESRIName),
                            polygon,
                            pipesElementObject.Fields.ShapeFieldName
                        );
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(pipesElementObject.ESRIFeatureClass, filter, true))
                        {
                            // действия над объектами разделены, чтобы проверить пустоту выделения.
                            IEnumerable<IFOGObjectName>pipesToAdd;
                            // When the area is empty, features with empty shapes are not excluded;
                            // otherwise they are dropped before the ID check.
                            if (!polygon.IsNullOrEmpty())
                            {                               
                                pipesToAdd = cursor.Features
                                .Where(feature => !feature.Shape.IsNullOrEmpty()) // exclude pipes without shape
                                .Select(feature => new {feature, id = (string)GdbUtils.GetRowValue(feature, idFieldIndex)})
                                .Where(e => !string.IsNullOrEmpty(e.id)) // exclude pipes without FID
                                .Select(e => pipObjectGroup.CreateObjectName(e.id, e.feature.OID));
                                
                            }
                            else
                            {
                                pipesToAdd = cursor.Features
                                .Select(feature => new {feature, id = (string)GdbUtils.GetRowValue(feature, idFieldIndex)})
                                .Where(e => !string.IsNullOrEmpty(e.id)) // exclude pipes without FID
                                .Select(e => pipObjectGroup.CreateObjectName(e.id, e.feature.OID));
                            }
                            // The LINQ chains are lazy and read from the cursor, so they must be
                            // enumerated here, inside the using block, before the cursor is
                            // disposed.
                            foreach (var nameToAdd in pipesToAdd)
                            {
                                result.Add(nameToAdd);
                            }
                        }
                        filter.ReleaseComObject();
                        polygon.ReleaseComObject();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return result;
        }

        public override bool OnDeactivate()
        {
            if (m_mapSelection != null)
            {
                m_mapSelection.BreakSelect();
                m_mapSelection = null;
            }
            return true;
        }

        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                if (CurrentProject == null)
                {
                    return;
                }
                var envelope = selection.Envelope;
                // 1. Выделение линией (область нулевой ширины или высоты) отменяем.
                if (envelope.Width == 0 && envelope.Height > 0 || envelope.Width > 0 && envelope.Height == 0)
                {
                    return;
                }
                // 2. При выделении точкой строим вокруг неё малую область.
                if (envelope.Width == 0 && envelope.Height == 0)
                {
                    // The tolerance is the map distance spanned by 7 screen pixels horizontally.
                    // For example, if screen x 0 and x 7 map to 1000.0 and 1003.5, the point
                    // becomes a circle of radius 3.5 around the envelope's upper-left corner.
                    var tolerance = Math.Abs(Context.DefaultMapContext.GetMapPointFromMouseCoord(0, 0).X -
                    Context.DefaultMapContext.GetMapPointFromMouseCoord(7, 0).X);
                    selection = (selection.Envelope.UpperLeft as ITopologicalOperator).Buffer(tolerance);
                }

                GeometryUtils.Calibrate(selection, CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRISpatialReference);
                var selectedObjectsList = FindSelectedPipes(selection);
                // With 0 matches a warning is shown, with 1 the action runs at once, and with more
                // the user chooses in a modal form.
                if (selectedObjectsList.Count == 0)
                {
                    Context.ShowWarningMessage(FOG.Common.Properties.Resources.ERROR_YOU_SHOULD_SELECT_AT_LEAST_ONE_PIPE);
                }
                else if (selectedObjectsList.Count == 1)
                {
                    DoActionWithPipe(selectedObjectsList[0].OID);
                }
                else
                {
                    IFOGObjectNameSelection pipesResult = new FOGObjectNameSelection();
                    pipesResult.Add(selectedObjectsList);
                    using (var selectedPipesForm = new FOGIntermediateIdentifyForm(CurrentProject, pipesResult))
                    {
                        if (selectedPipesForm.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
                        {
                            Application.DoEvents();
                            // The action runs only if the form reports a group name and an OID of
                            // 0 or more; pressing OK without a choice does nothing.
                            if (!string.IsNullOrEmpty(selectedPipesForm.SelectedGroupName) &&
                                selectedPipesForm.SelectedOid > -1)
                            {
                                DoActionWithPipe(selectedPipesForm.SelectedOid);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Context.ShowErrorMessage(exception.ToString());
            }       
        }

        /// <summary>
        /// Receives the feature OID of one chosen pipe; any exception it throws is shown by
        /// OnStopSelect as an error message.
        /// </summary>
        protected abstract void DoActionWithPipe(int pipeOid);
    }
}
