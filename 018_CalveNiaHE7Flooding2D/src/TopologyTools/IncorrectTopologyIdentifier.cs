/*
 * Runs three geometry checks over the project's feature classes after the user confirms a dialog.
 * Features that fail a check are copied into temporary map layers, and the user gets a summary of
 * the counts. Check calls CheckDonut, CheckOutsideBoundary and CheckInside2DBuildings in that
 * order. Each check opens its own progress dialog and TemporaryFeatureLayerManager, walks a search
 * cursor per element, adds each matching feature's ID and shape copy to that element's layer,
 * applies the layers, refreshes the map and returns its count. The three checks share only the
 * application context and project taken from the Fog2DStructureContext singleton when the object
 * is built.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Utilities;
using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.Catchment;
using FOG.Project.HystemExtran7.TemporaryLayers;
using FOG.Project.Structure;
using System;
using System.Linq;
using System.Windows.Forms;
using Resources = FOG.Common.Properties.Resources;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Exception subtype that carries nothing beyond the message handed to the base Exception.
    /// </summary>
    public class TopologyToolboxException : Exception
    {
        public TopologyToolboxException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Holds no per-check state between calls: each public check looks up its elements again, so
    /// the checks can also be called on their own without Check.
    /// </summary>
    public class IncorrectTopologyIdentifier
    {
        /// <summary>
        /// Supplies the owner window for dialogs, the hWnd for progress bars, the messages shown to
        /// the user and the map that is refreshed after each check.
        /// </summary>
        private readonly FOG.Common.ApplicationContext m_applicationContext;
        /// <summary>
        /// Gives access to the project structure, which provides the calculation spatial reference
        /// and the structure that temporary layers are created in.
        /// </summary>
        private readonly ICalveNia m_project;

        /// <summary>
        /// Both fields are read from the Fog2DStructureContext singleton at construction, so that
        /// context must already be set up. The cast to FogStructure throws InvalidCastException if
        /// the core structure is of another type.
        /// </summary>
        public IncorrectTopologyIdentifier()
        {
            m_applicationContext = Fog2DStructureContext.Instance.GetApplicationContext();
            m_project = ((FogStructure)Fog2DStructureContext.Instance.GetHeCoreStructure()).Project;
        }

        public void Check()
        {
            var form = new IncorrectTopologyIdentifierForm();
            // If the dialog is closed with anything other than OK, no check runs and no message is
            // shown.
            if (form.ShowDialog(m_applicationContext.ApplicationWnd) != DialogResult.OK)
                return;
            form.Close();

            // All three checks always run in sequence, each with its own progress dialog, whatever
            // the earlier ones found. A check that was cancelled or failed still returns the count
            // it had reached.
            int donutsFound = CheckDonut();
            int outsideFound = CheckOutsideBoundary();
            int insidesFound = CheckInside2DBuildings();
            string resultMessage = "";
            // The no-error text is used only when all three counts are zero. Otherwise one line is
            // added per nonzero count, followed by the note about loaded layers.
            if (donutsFound == 0 && outsideFound == 0 && insidesFound == 0)
            {
                resultMessage = CalveNia.HE7Flooding2D.Properties.Resources.NO_ERROR_FOUND;
            }
            else
            {
                // The first assignment replaces the empty string, and later lines append to it.
                // For example, with counts 2, 0 and 1 the message is the donut line formatted with
                // 2, then the inside-building line formatted with 1, then the loaded-layers text,
                // each count line ending in a newline.
                if (donutsFound > 0)
                    resultMessage = string.Format(CalveNia.HE7Flooding2D.Properties.Resources.DONUTS_FOUND + "\n", donutsFound);
                if (outsideFound > 0)
                    resultMessage += string.Format(CalveNia.HE7Flooding2D.Properties.Resources.OUTLIERS_FOUND + "\n", outsideFound);
                if (insidesFound > 0)
                    resultMessage += string.Format(CalveNia.HE7Flooding2D.Properties.Resources.INSIDE_BUILDINGS_FOUND + "\n", insidesFound);
                resultMessage += CalveNia.HE7Flooding2D.Properties.Resources.ERROR_LAYERS_HAVE_BEEN_LOADED;
            }

            // Fetches the same singleton context that the constructor stored in
            // m_applicationContext.
            var appCtx = Fog2DStructureContext.Instance.GetApplicationContext();
            appCtx.ShowInfoMessage(resultMessage);
        }

        /// <summary>
        /// Flags polygon features whose shape GeometryUtils.IsDonut reports as a donut. Each
        /// flagged feature goes into a layer named by CONTAINS_INNER_RINGS, and the method returns
        /// how many were found.
        /// </summary>
        public int CheckDonut()
        {
            int count = 0;

            IFogElement intersections;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Measures.ELEMENT_NAME, out intersections);
            IFogElement groundClasses;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME, out groundClasses);

            IFogElement buildings;
            // Unlike the other two checks, this one treats the He7 buildings as "buildings", and
            // it is among the four site-area classes that get the runoff filter below.
            DatabaseTools.GetIFogElement(He7StructureConstants.Buildings.ELEMENT_NAME, out buildings);
            IFogElement roads;
            DatabaseTools.GetIFogElement(He7StructureConstants.Roads.ELEMENT_NAME, out roads);
            IFogElement greens;
            DatabaseTools.GetIFogElement(He7StructureConstants.Greens.ELEMENT_NAME, out greens);
            IFogElement waters;
            DatabaseTools.GetIFogElement(He7StructureConstants.Waters.ELEMENT_NAME, out waters);

            // Elements are scanned in this order, so progress messages and per-element layers
            // follow it too.
            var elements = new[] { intersections, groundClasses, buildings, roads, greens, waters };
            if (!elements.Any())
                return count;

            var bar = new FOGProgressDialogManager();
            bar.Init(m_applicationContext.Application.hWnd, Resources.ASSIGNING);
            bar.Message = Resources.MESSAGE_PREPARING;

            int maxRange = 0;
            foreach (IFogElement element in elements)
            {
                // The bar's maximum is the total feature count of all elements. The bar steps once
                // per feature the cursor returns, and with a filter the cursor can return fewer
                // features than the class holds.
                maxRange += element.FeatureCount;
            }
            bar.MaxRange = maxRange;

            // Disposing the manager at the end of the using block comes after Apply, so the map
            // refresh below sees the applied layers.
            using (var layerManager = new TemporaryFeatureLayerManager(m_applicationContext, m_project.Structure, CalveNia.HE7Flooding2D.Properties.Resources.CONTAINS_INNER_RINGS))
            {
                try
                {
                    foreach (IFogElement element in elements)
                    {
                        bar.Message = element.LayerName + " " + Resources.PROCESSING;

                        // A null filter makes the cursor return every feature. Only the four
                        // site-area classes are limited to features whose RUNOFF_GENERATION_2D
                        // field is not 0.
                        IQueryFilter forUsers = null;
                        if (ReferenceEquals(buildings, element)
                            || ReferenceEquals(roads, element)
                            || ReferenceEquals(greens, element)
                            || ReferenceEquals(waters, element))
                        {
                            string forUsersQuery = FogQueryConstructor.FieldIsNotEqual(element, He7StructureConstants.SiteAreas.RUNOFF_GENERATION_2D, 0);
                            forUsers = GdbUtils.CreateQueryFilter("*", forUsersQuery);
                        }

                        // One layer info is created per element, so flagged features stay grouped
                        // by their source class.
                        using (var layerInfo = layerManager.CreateFeatureLayerInfo(element))
                        using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, forUsers, true))
                        {
                            foreach (IFeature feature in cursor.Features)
                            {
                                IGeometry geometry = feature.Shape;

                                // The type test skips shapes that do not implement IPolygon4, such
                                // as points or lines, so IsDonut only ever gets a polygon.
                                if (geometry is IPolygon4 &&
                                    GeometryUtils.IsDonut(geometry as IPolygon4))
                                {
                                    // The feature's ID field value, converted to a string, is the
                                    // key stored with the geometry in the temporary layer.
                                    string value = Convert.ToString(feature.GetRowValue(element.Fields.IDField.ESRIIndex));
                                    // The layer gets ShapeCopy, not the Shape read from the
                                    // cursor.
                                    layerInfo.AddFeature(value, feature.ShapeCopy);
                                    count++;
                                }
                                // Steps once per scanned feature, whether or not it was flagged.
                                bar.StepIfNotContinued();
                            }
                        }
                    }

                    // Reached only when every element was scanned without an exception, so a
                    // cancelled or failed run adds no layer.
                    layerManager.Apply();
                }
                catch (OperationAbortedException)
                {
                    // On cancellation the user sees an info message, and the count reached so far
                    // is still returned.
                    m_applicationContext.ShowInfoMessage(Resources.USER_CANCELED);
                }
                catch (Exception ex)
                {
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(ex.Message);
                }
                finally
                {
                    // Runs on success, cancellation and error alike, so the progress dialog never
                    // stays open.
                    bar.Close();
                }
            }

            // Refreshes after the layer manager is disposed, on every path that got past the early
            // return.
            m_applicationContext.DefaultMapContext.Refresh();

            return count;
        }

        /// <summary>
        /// Flags features from nine classes that do not lie within any single boundary polygon.
        /// Flagged features go into a layer named by IS_OUTSICE_OF_MODEL_BOUNDARIES, and the method
        /// returns their count.
        /// </summary>
        public int CheckOutsideBoundary()
        {
            int count = 0;

            IFogElement intersections;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Measures.ELEMENT_NAME, out intersections);

            IFogElement buildings;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Buildings.ELEMENT_NAME, out buildings);
            IFogElement breakLines;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Breaklines.ELEMENT_NAME, out breakLines);
            IFogElement inlets;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Inlets.ELEMENT_NAME, out inlets);
            IFogElement manholes;
            DatabaseTools.GetIFogElement(StructureConstants.Manholes.ELEMENT_NAME, out manholes);
            IFogElement buildings1D;
            DatabaseTools.GetIFogElement(He7StructureConstants.Buildings.ELEMENT_NAME, out buildings1D);
            IFogElement roads;
            DatabaseTools.GetIFogElement(He7StructureConstants.Roads.ELEMENT_NAME, out roads);
            IFogElement greens;
            DatabaseTools.GetIFogElement(He7StructureConstants.Greens.ELEMENT_NAME, out greens);
            IFogElement waters;
            DatabaseTools.GetIFogElement(He7StructureConstants.Waters.ELEMENT_NAME, out waters);

            // Boundaries are not checked themselves: they are the target of the spatial query for
            // every other element.
            IFogElement boundaries;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Boundaries.ELEMENT_NAME, out boundaries);
            var boundarySpatReference = m_project.Structure.CalculationSpatialReference;

            // Here Flooding2D buildings and He7 buildings are both checked, the latter as
            // buildings1D.
            var elements = new[] { intersections, buildings, breakLines, manholes, inlets, buildings1D, roads, greens, waters };
            if (!elements.Any())
                return count;
            var bar = new FOGProgressDialogManager();
            bar.Init(m_applicationContext.Application.hWnd, Resources.ASSIGNING);
            bar.Message = Resources.MESSAGE_PREPARING;

            // The envelope starts as the boundaries' extent and grows by each element's extent.
            // Every extent is projected into the calculation spatial reference before the union.
            var envelope = GetEnvelope(boundaries);
            GeometryUtils.Project(envelope, boundarySpatReference);

            int maxRange = 0;
            foreach (IFogElement element in elements)
            {
                maxRange += element.FeatureCount;
                var env = GetEnvelope(element);
                GeometryUtils.Project(env, boundarySpatReference);
                envelope.Union(env);
            }
            bar.MaxRange = maxRange;

            // The boundary class is fetched once and queried for every scanned feature.
            var boundariesClass = boundaries.ESRIFeatureClass;

            using (var layerManager = new TemporaryFeatureLayerManager(m_applicationContext, m_project.Structure, CalveNia.HE7Flooding2D.Properties.Resources.IS_OUTSICE_OF_MODEL_BOUNDARIES))
            {
                try
                {
                    foreach (IFogElement element in elements)
                    {
                        bar.Message = element.LayerName + " " + Resources.PROCESSING;
                        IQueryFilter forUsers = null;
                        // Manholes are limited to those whose COUPLING_ENABLED field is not 0. The
                        // four site-area classes use the runoff filter, and the other elements are
                        // scanned in full.
                        if (ReferenceEquals(manholes, element))
                        {
                            string forUsersQuery = FogQueryConstructor.FieldIsNotEqual(element, He7StructureConstants.Manholes.COUPLING_ENABLED, 0);
                            forUsers = GdbUtils.CreateQueryFilter("*", forUsersQuery);
                        }
                        else if (ReferenceEquals(buildings1D, element)
                        || ReferenceEquals(roads, element)
                        || ReferenceEquals(greens, element)
                        || ReferenceEquals(waters, element))
                        {
                            string forUsersQuery = FogQueryConstructor.FieldIsNotEqual(element, He7StructureConstants.SiteAreas.RUNOFF_GENERATION_2D, 0);
                            forUsers = GdbUtils.CreateQueryFilter("*", forUsersQuery);
                        }
                        using (var layerInfo = layerManager.CreateFeatureLayerInfo(element))
                        using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, forUsers, true))
                        {
                            foreach (IFeature feature in cursor.Features)
                            {
                                IGeometry geometry = feature.Shape;

                                // With esriSpatialRelWithin the feature's geometry is the query
                                // geometry, so the cursor returns boundary rows that the feature
                                // lies within. A feature that crosses a boundary edge, or spans
                                // two boundary polygons without lying inside either, matches none
                                // of them.
                                var spatialFilter = new SpatialFilterClass
                                {
                                    Geometry = geometry,
                                    GeometryField = boundaries.ESRIFeatureClass.ShapeFieldName,
                                    SpatialRel = esriSpatialRelEnum.esriSpatialRelWithin
                                };

                                using (var searchCursor = FOGCursor.MakeSearchCursor(boundariesClass, spatialFilter, true))
                                {
                                    // If no boundary row comes back, the feature is flagged. For
                                    // example, a manhole lying outside every boundary polygon
                                    // yields an empty cursor and adds 1 to the count.
                                    if (!searchCursor.GetNext())
                                    {
                                        string value = Convert.ToString(feature.GetRowValue(element.Fields.IDField.ESRIIndex));
                                        layerInfo.AddFeature(value, feature.ShapeCopy);
                                        count++;
                                    }
                                }
                                // Steps once per feature returned by the filtered cursor, flagged
                                // or not.
                                bar.StepIfNotContinued();
                            }
                        }
                    }

                    // Applies all per-element layers together, and only after the scan finishes.
                    layerManager.Apply();
                }
                catch (OperationAbortedException)
                {
                    // As in CheckDonut, a cancelled scan shows a message and returns the partial
                    // count without applying layers.
                    m_applicationContext.ShowInfoMessage(Resources.USER_CANCELED);
                }
                catch (Exception ex)
                {
                    // As in CheckDonut, errors here are shown to the user. The layer is not
                    // applied, and the partial count is returned.
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(ex.Message);
                }
                finally
                {
                    // Closes the progress dialog on every exit from the try block.
                    bar.Close();
                }
            }

            m_applicationContext.DefaultMapContext.Refresh();

            return count;
        }

        /// <summary>
        /// Flags coupling-enabled manholes that lie within a Flooding2D building polygon. Flagged
        /// manholes go into a layer named by IS_INSIDE_2D_BUILDING, and the method returns their
        /// count.
        /// </summary>
        public int CheckInside2DBuildings()
        {
            int count = 0;

            IFogElement buildings;
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Buildings.ELEMENT_NAME, out buildings);

            IFogElement manholes;
            DatabaseTools.GetIFogElement(StructureConstants.Manholes.ELEMENT_NAME, out manholes);
            var boundarySpatReference = m_project.Structure.CalculationSpatialReference;

            // Only manholes are scanned, so the progress maximum is the manhole feature count.
            var elements = new[] { manholes };
            if (!elements.Any())
                return count;
            var bar = new FOGProgressDialogManager();
            bar.Init(m_applicationContext.Application.hWnd, Resources.ASSIGNING);
            bar.Message = Resources.MESSAGE_PREPARING;

            // Same extent union as in CheckOutsideBoundary, starting here from the buildings'
            // extent and projected into the calculation spatial reference.
            var envelope = GetEnvelope(buildings);
            GeometryUtils.Project(envelope, boundarySpatReference);

            int maxRange = 0;
            foreach (IFogElement element in elements)
            {
                maxRange += element.FeatureCount;
                var env = GetEnvelope(element);
                GeometryUtils.Project(env, boundarySpatReference);
                envelope.Union(env);
            }
            bar.MaxRange = maxRange;

            var buildingsClass = buildings.ESRIFeatureClass;

            using (var layerManager = new TemporaryFeatureLayerManager(m_applicationContext, m_project.Structure, CalveNia.HE7Flooding2D.Properties.Resources.IS_INSIDE_2D_BUILDING))
            {
                try
                {
                    foreach (IFogElement element in elements)
                    {
                        bar.Message = element.LayerName + " " + Resources.PROCESSING;
                        IQueryFilter forUsers = null;
                        // Always true for the one-element array, so only manholes with
                        // COUPLING_ENABLED not 0 are scanned.
                        if (ReferenceEquals(manholes, element))
                        {
                            string forUsersQuery = FogQueryConstructor.FieldIsNotEqual(element, He7StructureConstants.Manholes.COUPLING_ENABLED, 0);
                            forUsers = GdbUtils.CreateQueryFilter("*", forUsersQuery);
                        }
                        using (var layerInfo = layerManager.CreateFeatureLayerInfo(element))
                        using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, forUsers, true))
                        {
                            foreach (IFeature feature in cursor.Features)
                            {
                                IGeometry geometry = feature.Shape;

                                // Query geometry is the manhole's shape and the target is the
                                // buildings class, so a match means the manhole lies within at
                                // least one building.
                                var spatialFilter = new SpatialFilterClass
                                {
                                    Geometry = geometry,
                                    GeometryField = buildings.ESRIFeatureClass.ShapeFieldName,
                                    SpatialRel = esriSpatialRelEnum.esriSpatialRelWithin
                                };

                                using (var searchCursor = FOGCursor.MakeSearchCursor(buildingsClass, spatialFilter, true))
                                {
                                    // This is the reverse of the boundary test: a returned row
                                    // flags the manhole. A manhole on a building's edge or outside
                                    // every building is not flagged.
                                    if (searchCursor.GetNext())
                                    {
                                        string value = Convert.ToString(feature.GetRowValue(element.Fields.IDField.ESRIIndex));
                                        layerInfo.AddFeature(value, feature.ShapeCopy);
                                        count++;
                                    }
                                }
                                bar.StepIfNotContinued();
                            }
                        }
                    }

                    // Layers are applied only when the scan completes.
                    layerManager.Apply();
                }
                catch (OperationAbortedException)
                {
                    m_applicationContext.ShowInfoMessage(Resources.USER_CANCELED);
                }
                catch (Exception ex)
                {
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(ex.Message);
                }
                finally
                {
                    // Always closes the progress dialog, including after a cancellation or an
                    // error message.
                    bar.Close();
                }
            }

            // Refreshes the default map so that any layers just applied are drawn.
            m_applicationContext.DefaultMapContext.Refresh();

            return count;
        }

        /// <summary>
        /// Returns the whole feature class extent through IGeoDataset. The cast throws
        /// InvalidCastException for a class that does not implement it, and the extent is in the
        /// class's own spatial reference until the caller projects it.
        /// </summary>
        private IEnvelope GetEnvelope(IFogElement element)
        {
            return ((IGeoDataset)element.ESRIFeatureClass).Extent;
        }
    }

}
