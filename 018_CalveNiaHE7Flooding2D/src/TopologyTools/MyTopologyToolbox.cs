/*
 * Selects, checks, clips and explodes features of project elements against the polygons of the 2D
 * model boundary element. The constructor resolves the boundary feature class, the map document, a
 * geoprocessor and a scratch workspace, and every tool below shares them. Boundary-based tools
 * first put a buffered or copied boundary into the scratch workspace and then select with it or
 * clip against it. Clipping and exploding write their result to scratch feature classes, empty the
 * element's own feature class and copy the result back into it. Scratch classes are deleted on the
 * success paths. The progress title is shared state: it is set by the geometry check and by the
 * clip, and read later by CopyFeatureClassContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using CalveNia.HE7Flooding2D.Structure;

using FOG.Project.Structure;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using CalveNia.HE7Flooding2D.Utilities;
using System.IO;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.ArcMapUI;

using FOG.Project.DorneTia;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common.ArcGisSystem;

using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.Structure;
using FOG.Project.HystemExtran7.Catchment.Division;
using CalveNia.HE7Flooding2D;
using FOG.Common.ProgressBars;
using FOG.Project.HystemExtran7.Catchment;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Toolbox for performing topological opertions on selected elements, like
    /// clipping by the boundary line.
    /// </summary>
    public class MyTopologyToolbox
    {

        /// <summary>
        /// Represents the model boundary feature class.
        /// </summary>
        private readonly IFeatureClass m_modelBoundaryFeatureClass;
        /// <summary>
        /// The hystem-extran 7 structure.
        /// </summary>
        private readonly HystemExtran7Structure m_he7Structure;
        /// <summary>
        /// The fog geo processor.
        /// </summary>
        private readonly FogGeoprocessor m_fogGeoprocessor;
        /// <summary>
        /// Active map document.
        /// </summary>
        private readonly IMxDocument m_document;
        /// <summary>
        /// Represents the title for the progress dialog.
        /// </summary>
        private string m_progressDialogTitle;
        /// <summary>
        /// Represents the progress dialog facotry.
        /// </summary>
        private readonly IProgressDialogFactory m_progressDialogFactory;
        /// <summary>
        /// Represents the workspace for intermediate feature classes.
        /// </summary>
        private IWorkspace m_scratchWorkspace;


        /// <summary>
        /// Initializes new instance of the <see cref="MyTopologyToolbox"/> class.
        /// </summary>
        public MyTopologyToolbox()
        {
            // The HE7 structure is kept only for its application window handle, which becomes the
            // parent of the progress dialog in CopyFeatureClassContent.
            m_he7Structure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();

            IFogElement fogElement;
            // The boundary feature class is resolved once, here, and is read-only for the lifetime
            // of the toolbox; every buffer and clip below is derived from it.
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Boundaries.ELEMENT_NAME, out fogElement);
            m_modelBoundaryFeatureClass = fogElement.ESRIFeatureClass;
            m_document = (IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document;
            m_progressDialogFactory = new ProgressDialogFactoryClass();
            m_fogGeoprocessor = new FogGeoprocessor(Fog2DStructureContext.Instance.Structure.Application);
            // Every intermediate class (buffers, clips, single-part outputs, geometry check
            // tables) is written to this workspace under a name derived from its source class.
            m_scratchWorkspace = GdbUtils.DefaultScratchWorkspace;
        }

        /// <summary>
        /// Toolbox for selecting site areas in the model's boundary.
        /// </summary>
        public void SelectSiteAreasInsideModelBoundary()
        {
            SelecSiteAreasWithinModelBoundaryForm dialog = new SelecSiteAreasWithinModelBoundaryForm();
            // Any result other than OK, including closing the window, ends the tool before
            // anything is selected.
            if (dialog.ShowDialog(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd) != DialogResult.OK)
                return;

            // A distance of 0 selects with the unbuffered boundary itself, so the three site area
            // elements are tested against the same polygons and no scratch class is created.
            SelectFeaturesInsideModelBoundary(He7StructureConstants.Greens.ELEMENT_NAME, 0);
            SelectFeaturesInsideModelBoundary(He7StructureConstants.Roads.ELEMENT_NAME, 0);
            SelectFeaturesInsideModelBoundary(He7StructureConstants.Waters.ELEMENT_NAME, 0);
        }

        /// <summary>
        /// Toolbox for selecting manholes in the model's boundary.
        /// </summary>
        public void SelectManholesInsideModelBoundary()
        {
            SelectManholesWithinModelBoundaryForm form = new SelectManholesWithinModelBoundaryForm();
            if (form.ShowDialog(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd) != DialogResult.OK)
                return;

            double distance = form.Distance;
            bool includeStorages = form.IncludeStorages;
            // The values are read before Close so they come from the dialog as the user left it.
            form.Close();

            // The dialog distance is negated, so entering 5 passes -5 to the buffer. The calls
            // after this one only remove features from the selection made here.
            SelectFeaturesInsideModelBoundary(StructureConstants.Manholes.ELEMENT_NAME, -distance);

            IFogElement manholeFogElement;
            Utilities.DatabaseTools.GetIFogElement(StructureConstants.Manholes.ELEMENT_NAME, out manholeFogElement);

            IFeatureClass manholeFeatureClass = manholeFogElement.ESRIFeatureClass;

            // only *pressure tight* manholes have outlets
            string sqlQuery = FogQueryConstructor.FieldIsNotEqual(manholeFogElement, HeStructureConstants.Manholes.PRESSURE_TIGHT, 0);
            // The empty first argument is passed as the field list; only the where clause filters.
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, sqlQuery);
            IEnumerable<IFeature> features = GdbUtils.GetFeatures(manholeFeatureClass, queryFilter, false);
            IFeatureLayer featureLayer = manholeFogElement.ESRIFeatureLayer;
            // Deselection runs against the whole manhole class, so a manhole is removed only if it
            // is currently selected in this layer.
            CartoUtils.DeselectFeatures(featureLayer, features);

            // deselect outlets of *pressure tight* manholes
            IEnumerable<IFeature> manholeOutletFeatures = GetManholeChildFeatures(manholeFeatureClass,
                                                                                  HeStructureConstants.Outlets.ELEMENT_NAME,
                                                                                  HeStructureConstants.Outlets.OUTLET_ID);
            // Only manholes whose ID appears as an outlet ID are removed, not the outlet features.
            CartoUtils.DeselectFeatures(featureLayer, manholeOutletFeatures);

            // deselect *existing* manholes
            sqlQuery = FogQueryConstructor.FieldEquals(manholeFogElement, He7StructureConstants.Manholes.PLANNING_STATE, 3);
            queryFilter = GdbUtils.CreateQueryFilter(string.Empty, sqlQuery);
            features = GdbUtils.GetFeatures(manholeFeatureClass, queryFilter, false);
            CartoUtils.DeselectFeatures(featureLayer, features);

            // deselect *protected* manholes
            sqlQuery = FogQueryConstructor.FieldEquals(manholeFogElement, He7StructureConstants.Manholes.PLANNING_STATE, 5);
            queryFilter = GdbUtils.CreateQueryFilter(string.Empty, sqlQuery);
            features = GdbUtils.GetFeatures(manholeFeatureClass, queryFilter, false);
            CartoUtils.DeselectFeatures(featureLayer, features);

            // deselect *terminal* manholes
            sqlQuery = FogQueryConstructor.FieldEquals(manholeFogElement, He7StructureConstants.Manholes.PLANNING_STATE, 4);
            queryFilter = GdbUtils.CreateQueryFilter(string.Empty, sqlQuery);
            features = GdbUtils.GetFeatures(manholeFeatureClass, queryFilter, false);
            CartoUtils.DeselectFeatures(featureLayer, features);

            // If storages are included, manholes referenced by basins stay selected. Otherwise
            // they are removed in the same way as the outlet manholes.
            if (includeStorages)
                return;

            IEnumerable<IFeature> manholeBasinFeatures = GetManholeChildFeatures(manholeFeatureClass,
                                                                                 HeStructureConstants.Basins.ELEMENT_NAME,
                                                                                 HeStructureConstants.Basins.BASIN_ID);
            CartoUtils.DeselectFeatures(featureLayer, manholeBasinFeatures);
        }

        /// <summary>
        /// Gets feature set of multiple childElement features of the selected manholes in the manhole featureClass
        /// </summary>
        private IEnumerable<IFeature> GetManholeChildFeatures(IFeatureClass manholeFeatureClass, string childElementName, string idFieldName)
        {
            IFogElement childElement;
            DatabaseTools.GetIFogElement(childElementName, out childElement);
            // The field list is built around idFieldName and no where clause is given, so the
            // cursor visits every row of the child element.
            string fieldsList = FOGCursor.MakeFieldsList(childElement, false, true, idFieldName);
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(fieldsList, null);

            List<String> childFieldList = new List<string>();

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(childElement, queryFilter, true))
            {
                while (cursor.GetNext())
                {
                    // IDs are collected as strings and may repeat. For example, two outlets on
                    // manhole "M1" add "M1" twice, which the IN-list query below tolerates.
                    string idValue = Convert.ToString(childElement.GetRowValue(cursor.CurrentRow, idFieldName));
                    childFieldList.Add(idValue);
                }
            }

            // When no child rows exist, the method returns early, so no query with an empty ID
            // list is ever built.
            if (childFieldList.Count < 1)
                return new List<IFeature>();

            IFogElement manholeFogElement;
            DatabaseTools.GetIFogElement(StructureConstants.Manholes.ELEMENT_NAME, out manholeFogElement);
            string sqlQuery = FogQueryConstructor.IdFieldInList(manholeFogElement, StructureConstants.Manholes.MANHOLE_ID, childFieldList);
            IQueryFilter queryFilter2 = GdbUtils.CreateQueryFilter(string.Empty, sqlQuery);
            // The result holds manhole features whose ID matches any collected child ID, drawn
            // from the whole manhole class.
            return GdbUtils.GetFeatures(manholeFeatureClass, queryFilter2, false);
        }



        /// <summary>
        /// Selected features in the feature class of the specified element that lie inside
        /// the model's boundary buffered by the specified distance. Manholes are an exception
        /// as their buffered line is always reversed since they lie within the boundaries
        /// (negative distance).
        /// </summary>
        public void SelectFeaturesInsideModelBoundary(string elementName, double bufferDistance)
        {
            IFogElement fogElement;
            // An unknown element name or an element without a layer ends the method silently, with
            // no message and no change to the selection.
            if (!DatabaseTools.GetIFogElement(elementName, out fogElement))
                return;

            IFeatureLayer featureLayer = fogElement.ESRIFeatureLayer;
            if (featureLayer == null)
                return;

            // This name is also used by ClipElementsToModelBoundary. Any leftover class with it is
            // deleted first so the buffer can be written under that name.
            string suggestedName = GdbUtils.GetFeatureClassName(m_modelBoundaryFeatureClass) + "_buffer";
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(m_scratchWorkspace, suggestedName);

            // With a distance of 0 the project boundary is used directly; otherwise a buffered
            // scratch copy is made, and a failed buffer has already shown an error and returns
            // null.
            IFeatureClass boundaryClone = bufferDistance != 0
                                              ? GetBufferedBoundaryFeatureClass(bufferDistance, suggestedName)
                                              : m_modelBoundaryFeatureClass;

            if (boundaryClone == null)
                return;

            CartoUtils.SelectFeaturesInsideFeatureClass(featureLayer, boundaryClone, esriSpatialRelEnum.esriSpatialRelContains);
            // The refresh makes the new selection visible in the map.
            m_document.ActiveView.Refresh();

            // since the clone feature class was used only for selecting
            // feature, it can be discarded afterwards
            if (!ReferenceEquals(boundaryClone, m_modelBoundaryFeatureClass))
                GdbUtils.DeleteFeatureClass(boundaryClone);
        }

        /// <summary>
        /// Clips selected element features to the border of the site area using feature to polygon algorithm.
        /// </summary>
        public void ClipElementsToModelBoundary()
        {
            ClipToModelBoundaryForm dialog = new ClipToModelBoundaryForm();
            if (dialog.ShowDialog(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd) != DialogResult.OK)
                return;

            List<string> elementNames = dialog.ElementNames;
            // As in the manhole tool, the dialog value is negated before buffering. A dialog
            // distance of 0 makes GetBufferedBoundaryFeatureClass copy the boundary instead, so a
            // scratch clone always exists here.
            double distance = -dialog.Distance;
            bool explode = dialog.Explode;
            dialog.Close();

            string newName = GdbUtils.GetFeatureClassName(m_modelBoundaryFeatureClass) + "_buffer";
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(m_scratchWorkspace, newName);

            // The clone is built before the counts are checked because its feature count is part
            // of the checks below.
            IFeatureClass boundaryClone = GetBufferedBoundaryFeatureClass(distance, newName);
            if (boundaryClone == null)
                return;

            int featureCountBeforeClip = m_modelBoundaryFeatureClass.FeatureCount(null);
            int featureCountAfterClip = boundaryClone.FeatureCount(null);

            // Example: 3 boundary features and a clone with 0 features gives an error, and a clone
            // with 2 features gives only a warning, after which clipping continues.
            if (featureCountBeforeClip < 1)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(Resources.ERROR_NO_BOUNDARY_PROVIDED);
                return;
            }

            if (featureCountAfterClip < 1)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(Resources.ERROR_NO_CLIP_FEATURES_REMAIN);
                return;
            }

            if (featureCountAfterClip < featureCountBeforeClip)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowWarningMessage(Resources.WARNING_LESS_CLIP_FEATURES_THAN_BOUNDARIES);
            }


            // Validate geometries
            if (!CheckFeatureClassGeometriesForElements(elementNames))
                return;

            // All elements are clipped in one edit session on the project workspace, and
            // StopEditing saves them as a single operation under the given name.
            FogWorkspaceEditingOperation edit = FogWorkspaceEditingOperation.Create(((IFogDbContext)Fog2DStructureContext.Instance.Structure).Workspace);
            edit.StartEditing();
            foreach (string elementName in elementNames)
            {
                // A failed element aborts the edit session and ends the tool, so the remaining
                // elements are not visited.
                if (!ClipElementToFeatureClass(elementName, boundaryClone, explode))
                {
                    edit.AbortEditing();
                    return;
                }
            }
            edit.StopEditing(Resources.CLIP_TO_MODEL_BOUNDARY_OPERATION);

            // Free some memory
            GdbUtils.DeleteFeatureClass(boundaryClone);
        }

        /// <summary>
        /// Geometries of all features of the featureclasses to which the specified elements
        /// belong are checked for errors.
        /// </summary>
        /// <param name="elementNames">Array with the names of the elements to check.</param>
        /// <returns>Is true if no errors were detected, false otherwise.</returns>
        public bool CheckFeatureClassGeometriesForElements(List<string> elementNames)
        {
            // The title is stored for CopyFeatureClassContent and passed to the geoprocessor, so
            // both show the same heading.
            m_progressDialogTitle = Resources.CHECKING_GEOMETRY_TITLE;
            m_fogGeoprocessor.ProgressDialogTitle = Resources.CHECKING_GEOMETRY_TITLE;

            bool result = true;
            // The loop keeps going after a failed check so that each faulty class gets its own
            // message, but an element that cannot be resolved returns false at once.
            foreach (string elementName in elementNames)
            {
                IFogElement fogElement;
                if (!DatabaseTools.GetIFogElement(elementName, out fogElement))
                    return false;

                IFeatureClass featureClass = fogElement.ESRIFeatureClass;
                string checkOutputname = GdbUtils.GetFeatureClassName(featureClass) + "_check";
                // A check table left over from an earlier run is removed so the new check can
                // write under the same name.
                GdbUtils.DeleteTableInWorkspaceIfExists(m_scratchWorkspace, checkOutputname);


                m_fogGeoprocessor.ProgressDialogDescription = string.Format(Resources.CHECKING_GEOMETRY_DESCRIPTION,
                                                                            GdbUtils.GetFeatureClassName(featureClass));

                bool success = m_fogGeoprocessor.CheckFeatureClassGeometry(featureClass, m_scratchWorkspace, checkOutputname);
                if (!success)
                {
                    // On failure the check table is kept, and its path in the scratch workspace is
                    // shown so the user can inspect the errors.
                    string errorFile = Path.Combine(m_scratchWorkspace.PathName, checkOutputname);
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(string.Format(Resources.GEOMETRY_CHECK_ERROR_FOUND, GdbUtils.GetFeatureClassName(featureClass), errorFile));
                    result = false;
                }
                else
                {
                    // A passing check leaves no table behind.
                    GdbUtils.DeleteTableInWorkspaceIfExists(m_scratchWorkspace, checkOutputname);
                }
            }
            return result;
        }

        /// <summary>
        /// Clips features of the specified element to the featureClass provided.
        /// The elementName parameter should denote the element whose feature class is clipped, and the
        /// clipFeatureClass parameter the clip geometries to perfom the planar graph converage from.
        /// </summary>
        public bool ClipElementToFeatureClass(string elementName, IFeatureClass clipFeatureClass, bool explode)
        {
            // The title is set again for each element so that the copy dialog opened for it shows
            // the clipping title.
            m_progressDialogTitle = Resources.PROGRESS_TITLE_CLIPING_AT_BOUNDARY;
            m_fogGeoprocessor.ProgressDialogTitle = Resources.PROGRESS_TITLE_CLIPING_AT_BOUNDARY;

            IFogElement fogElement;
            if (!DatabaseTools.GetIFogElement(elementName, out fogElement))
                return false;
            IFeatureClass fromFeatureClass = fogElement.ESRIFeatureClass;

            // Example: a class named "Roads" produces the scratch classes "Roads_clip" and
            // "Roads_clip_singlepart"; both are cleared first so reruns can reuse the names.
            string newName = GdbUtils.GetFeatureClassName(fromFeatureClass) + "_clip";
            string singlePartName = newName + "_singlepart";
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(m_scratchWorkspace, newName);
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(m_scratchWorkspace, singlePartName);

            if (clipFeatureClass == null)
                return false;

            // Do clipping
            m_fogGeoprocessor.ProgressDialogDescription = Resources.PROGRESS_DESCRIPTION_CLIPPING;
            // The clip output is written to the scratch workspace. The element's own class is not
            // changed until the copy step below.
            IFeatureClass clippedFeatureClass = m_fogGeoprocessor.ClipFeatureClassToClipFeautureClass(fromFeatureClass,
                                                                                                            clipFeatureClass,
                                                                                                            m_scratchWorkspace,
                                                                                                            newName);

            if (clippedFeatureClass == null)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(string.Format("It was not possible to clip the featureClass {0}",
                                                 GdbUtils.GetFeatureClassName(fromFeatureClass)));
                return false;
            }
            IFeatureClass explodedFeatureClass = null;
            if (explode)
            {
                // Exploding splits multipart results of the clip into single-part features in a
                // second scratch class.
                explodedFeatureClass = ExplodeFeatureClass(clippedFeatureClass, singlePartName);
                if (explodedFeatureClass == null)
                {
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(string.Format("It was not possible to explode feature class {0}",
                                                     GdbUtils.GetFeatureClassName(clippedFeatureClass)));
                    return false;
                }
            }

            m_fogGeoprocessor.ProgressDialogDescription = Resources.PROGRESS_DESCRIPTION_WRITING;
            // The element's class is emptied and refilled from the exploded output when explode is
            // set, otherwise from the clip output. True as the third argument requests the
            // clearing.
            bool returnValue = CopyFeatureClassContent(explode ? explodedFeatureClass : clippedFeatureClass,
                                                       fromFeatureClass,
                                                       true);
            if (!returnValue)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage("Failure in clip to model boundary tool.");
                return false;
            }
            // Cleaning old output feature classes
            GdbUtils.DeleteFeatureClass(clippedFeatureClass);
            if (explodedFeatureClass != null)
            {
                GdbUtils.DeleteFeatureClass(explodedFeatureClass);
            }

            // Both the table of contents and the view are refreshed so the rewritten features show
            // up.
            m_document.UpdateContents();
            m_document.ActiveView.Refresh();
            return true;
        }

        /// <summary>
        /// Exploding featureClass of the specified element.
        /// </summary>
        public void ExplodeElement(string elementName)
        {
            IFogElement fogElement;
            if (!DatabaseTools.GetIFogElement(elementName, out fogElement))
                throw new TopologyToolboxException("Could not open element from database");

            IFeatureClass fromFeatureClass = fogElement.ESRIFeatureClass;
            // The single-part output goes to "<class>_singlepart" in the scratch workspace.
            string singlePartName = GdbUtils.GetFeatureClassName(fromFeatureClass) + "_singlepart";

            IFeatureClass explodedFeatureClass = null;
            explodedFeatureClass = ExplodeFeatureClass(fromFeatureClass, singlePartName);

            if (explodedFeatureClass == null)
            {
                throw new TopologyToolboxException(string.Format("It was not possible to explode feature class {0}",
                    GdbUtils.GetFeatureClassName(fromFeatureClass)));
            }

            // The source class is cleared and refilled with its own single-part version. This
            // method sets no progress title, so the dialog shows whichever title was last stored
            // in m_progressDialogTitle.
            bool returnValue = CopyFeatureClassContent(explodedFeatureClass, fromFeatureClass, true);
            if (!returnValue)
            {
                throw new TopologyToolboxException("Failure in explode tool.");
            }

            // Cleaning old output feature classes
            GdbUtils.DeleteFeatureClass(explodedFeatureClass);

            m_document.UpdateContents();
            m_document.ActiveView.Refresh();
        }

        /// <summary>
        /// Wraps the geoprocessor's multipart-to-single-part step, writing to the scratch workspace
        /// under the given name; callers treat a null result as failure.
        /// </summary>
        public IFeatureClass ExplodeFeatureClass(IFeatureClass featureClass, string name)
        {
            IFeatureClass singlePartFeatureClass = null;
            m_fogGeoprocessor.ProgressDialogDescription = Resources.PROGRESS_DESCRIPTION_EXPLODING;
            singlePartFeatureClass = m_fogGeoprocessor.GetSinglepartFeaturesFormMulitpartFeatures(featureClass, m_scratchWorkspace, name);
            return singlePartFeatureClass;
        }

        /// <summary>
        /// Produces a scratch copy of the boundary under outputName. It is buffered when the
        /// distance is nonzero and copied unchanged when it is 0, so the caller always gets a class
        /// it may delete afterwards.
        /// </summary>
        private IFeatureClass GetBufferedBoundaryFeatureClass(double bufferDistance, string outputName)
        {
            IFeatureClass boundaryClone = null;
            if (bufferDistance != 0)
            {
                IFeatureClass bufferedFeatureClass = null;
                m_fogGeoprocessor.ProgressDialogDescription = Resources.PROGRESS_DESCRIPTION_BUFFERING;
                bufferedFeatureClass = m_fogGeoprocessor.BufferFeatureClass(m_modelBoundaryFeatureClass,
                                                                            bufferDistance, m_scratchWorkspace,
                                                                            outputName);
                if (bufferedFeatureClass == null)
                {
                    // The error is shown here, so callers only check for null and return without a
                    // second message.
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(string.Format("It was not possible to buffer the featureClass {0}",
                                                     GdbUtils.GetFeatureClassName(m_modelBoundaryFeatureClass)));
                    return null;
                }

                boundaryClone = bufferedFeatureClass;
            }
            else
            {
                // The copy's result is passed back unchecked, and callers test it for null.
                boundaryClone = m_fogGeoprocessor.CopyFeatureClass(m_modelBoundaryFeatureClass, m_scratchWorkspace, outputName);
            }
            return boundaryClone;
        }


        /// <summary>
        /// Replaces or appends the rows of outputFeatureClass with those of inputFeatureClass while
        /// a spiral progress dialog is shown, returning false if copying throws.
        /// </summary>
        private bool CopyFeatureClassContent(IFeatureClass inputFeatureClass,
                                                     IFeatureClass outputFeatureClass,
                                                     bool deleteOldContent)
        {
            ITrackCancel trackCancel = new CancelTrackerClass();
            var progressDialog = (IProgressDialog2)m_progressDialogFactory.Create(trackCancel, m_he7Structure.Application.hWnd);
            // Cancelling is disabled, so the copy cannot be interrupted once started.
            progressDialog.CancelEnabled = false;
            progressDialog.Description = null;
            progressDialog.Title = m_progressDialogTitle;
            progressDialog.Animation = esriProgressAnimationTypes.esriProgressSpiral;
            progressDialog.ShowDialog();

            if (deleteOldContent)
                GdbUtils.ClearFeatureClass(outputFeatureClass);

            try
            {
                var copier = new FOG.Common.Utilities.RowValueCopier();
                // Fields are matched by name between the two classes, so the clip and explode
                // outputs can be written back into the element's schema.
                copier.InitializeMappingByName(inputFeatureClass, outputFeatureClass);
                GdbUtils.CopyFeatures(inputFeatureClass, outputFeatureClass, copier, null, progressDialog as IStepProgressor);
            }
            catch
            {
                // The dialog is hidden on both the failure path and the success path, so it never
                // stays open after the method returns.
                progressDialog.HideDialog();
                return false;
            }
            progressDialog.HideDialog();
            return true;
        }

        /// <summary>
        /// Selects multipart feature fromFeatureLayer.
        /// </summary>
        public void SelectMultipartFeatures(IFeatureLayer featureLayer)
        {
            // The existing selection is cleared first, so afterwards only multipart features are
            // selected.
            CartoUtils.ClearSelection(featureLayer);
            IFeatureClass featureClass = featureLayer.FeatureClass;
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass, null, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    if (GeometryUtils.IsMultipart(feature as IGeometry))
                    {
                        // The true flag is passed for each match so that matches accumulate in the
                        // selection.
                        CartoUtils.SelectFeature(featureLayer, feature, true);
                    }
                }
            }
        }
    }
}
