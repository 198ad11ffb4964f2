/*
 * Finds pipes that run along other pipes and builds a layer showing them. A first pass over all
 * pipes with a non-null id asks AddOverlappingPipeIdsByOriginalPipe for each pipe's neighbours
 * inside a small buffer. This fills a dictionary from pipe id to the ids that overlap it. A second
 * pass over the same rows copies each pipe whose id is a key into a new polyline feature class in
 * a scratch workspace, with its id and overlap count. The caller's layer is then pointed at that
 * class and redrawn, and its feature count becomes the invalid item count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using FOG.Common;
using ArcGisSystem = FOG.Common.ArcGisSystem;

namespace FOG.Project.Validation.Layers
{
    public class FogOverlappingPipesValidator : FogErrorLayerValidator
    {
        /// <summary>
        /// Tolerance used when buffering each pipe; it is kept in metres and converted only when
        /// the pipe spatial reference is geographic.
        /// </summary>
        private const double DEFAULT_PROXIMITY_THRESHOLD_IN_METERS = 0.1;
        private const string RESULTANT_FEATURE_CLASS_NAME = "OverlappedPipes";
        private const string OVERLAPPED_PIPE_FIELD_NAME = "OverlappedPipes"; // counter : OverlappedPipes
        /// <summary>
        /// Zero means the radius has not been computed yet; ProximityBufferRadius fills it on first
        /// read.
        /// </summary>
        private double m_proximityBufferRadius = 0.0;

        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            bool validatedSuccessfully = false;
            int invalidItemsCount = 0;
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFeatureClass pipeFeatureClass = pipeElement.ESRIFeatureClass;
            IFogField idField = pipeElement.Fields.IDField;
            string shapeFieldName = pipeElement.Fields.ShapeFieldName;
            string oidFieldName = pipeElement.Fields.OIDFieldName;
            string columns = ArcGisSystem.FogQueryConstructor.MakeFieldsList(new[] { oidFieldName, idField.ESRIName, shapeFieldName });
            IQueryFilter supportedItemsFilter = GdbUtils.CreateQueryFilter(columns,
              ArcGisSystem.FogQueryConstructor.FieldIsNotNull(idField.ESRIName));

            int featureCount = GdbUtils.GetFeatureCount(pipeFeatureClass, supportedItemsFilter);

            // Doubled because both passes over the same filtered pipes step once per feature.
            trackCancel.Initialize(FOG.Common.Properties.Resources.MESSAGE_PREPARING, featureCount*2);

            FOGCursor cursor = FOGCursor.MakeSearchCursor(pipeFeatureClass, supportedItemsFilter, true);
            try
            {
                IScratchWorkspaceFactory scratchWorkspaceFactory = null;
                // Keyed by pipe id; a key is added only when at least one overlap was found. A
                // pipe whose id is already a key is skipped as a neighbour of later pipes, so each
                // overlapping pair is listed under the pipe read first. For example, if A overlaps
                // B and A is read first, the dictionary gets A mapped to [B]. When B is read, A is
                // ignored, so B is added only if it overlaps some other pipe.
                Dictionary<string, List<string>> processedPipeIds = new Dictionary<string, List<string>>();
                trackCancel.Message = FOG.Common.Properties.Resources.MESSAGE_PIPE_PROCESSING;
                foreach (IFeature currentPipe in cursor.Features)
                {
                    try
                    {
                        AddOverlappingPipeIdsByOriginalPipe(currentPipe, pipeElement, processedPipeIds);
                    }
                    finally
                    {
                        // Stepping in finally keeps the progress count matched to the rows even
                        // when handling a pipe throws.
                        trackCancel.Step();
                    }
                }

                // The cursor is re-run with the same filter, so the second pass reads the same set
                // of pipes as the first.
                cursor.InitSearchCursor(pipeFeatureClass, supportedItemsFilter, true);
                scratchWorkspaceFactory = ArcGisSystem.WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory();
                {
                    IWorkspace scratchWorkspace = scratchWorkspaceFactory.CreateNewScratchWorkspace();

                    {
                        // The result class uses the pipes' spatial reference, so copied shapes
                        // stay in the same coordinate system. It gets the pipes' id field name and
                        // alias as a 40-character string, plus an integer overlap counter.
                        IFeatureClass resultFeatureClass = GdbUtils.CreateFeatureClass
                            (scratchWorkspace, RESULTANT_FEATURE_CLASS_NAME, esriGeometryType.esriGeometryPolyline, pipeElement.ESRISpatialReference);
                        GdbUtils.CreateAndAddField((ITable)resultFeatureClass, pipeElement.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID),
                            pipeElement.Fields.FindESRIField(StructureConstants.Pipes.PIPE_ID).AliasName,
                            esriFieldType.esriFieldTypeString, 40, "", false);
                        GdbUtils.CreateAndAddField((ITable)resultFeatureClass, OVERLAPPED_PIPE_FIELD_NAME,
                                                   OVERLAPPED_PIPE_FIELD_NAME, esriFieldType.esriFieldTypeInteger, 4, 0, false);

                        {
                            if (resultFeatureClass != null)
                            {
                                trackCancel.Message = FOG.Common.Properties.Resources.MESSAGE_RESULT_BUILDING;
                                using (FOGCursor cursorIns = FOGCursor.MakeInsertCursor(resultFeatureClass, true))
                                {

                                    IFeatureBuffer fBuffer = GdbUtils.CreateFeatureBuffer(resultFeatureClass);
                                    // Field indices are looked up once in the new class and reused
                                    // for every inserted row; the single feature buffer is
                                    // likewise refilled and inserted for each match.
                                    int pipeIdIndex = resultFeatureClass.FindField(pipeElement.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID));
                                    int pipeCountIndex = resultFeatureClass.FindField(OVERLAPPED_PIPE_FIELD_NAME);

                                    foreach (IFeature foundItem in cursor.Features)
                                    {
                                        string pipeId = (string)GdbUtils.GetRowValue(foundItem, idField.ESRIIndex);
                                        try
                                        {
                                            // Every pipe carrying a keyed id is written, so if two
                                            // features share an id that is a key, both are copied
                                            // with the same count.
                                            if ((processedPipeIds.ContainsKey(pipeId)))
                                            {
                                                GdbUtils.SetRowValue(fBuffer, pipeIdIndex, pipeId);
                                                // The count is the number of overlapping ids
                                                // recorded for this pipe, e.g. 2 for A mapped to [B,
                                                // C].
                                                GdbUtils.SetRowValue(fBuffer, pipeCountIndex, processedPipeIds[pipeId].Count);
                                                fBuffer.Shape = foundItem.ShapeCopy;
                                                cursorIns.InsertFeature(fBuffer);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        finally
                                        {
                                            // Stepped in finally so a row that fails still
                                            // advances the progress bar.
                                            trackCancel.Step();
                                        }
                                    }
                                }

                                // Reached only when the result class exists, so otherwise
                                // AbleToValidate stays false. The layer is redirected from its
                                // original data to the result class and drawn as a solid line of
                                // width 3.
                                featureLayer.Renderer = new SimpleRendererClass();
                                (featureLayer.Renderer as ISimpleRenderer).Symbol =
                                    GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3, GraphicalUtils.CreateColor(66, 166, 189));
                                featureLayer.FeatureClass = resultFeatureClass;
                                invalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass);
                                validatedSuccessfully = true;
                            }
                        }
                    }

                }
            }
            finally
            {
                // Disposed in finally so the search cursor is released even when building the
                // result throws.
                cursor.Dispose();
            }

            return new LayerValidationResult()
            {
                InvalidItemsCount = invalidItemsCount,
                AbleToValidate = validatedSuccessfully
            };
        }


        /// <summary>
        /// For one pipe, collects the ids of other pipes that run inside the buffer around it and
        /// records them under this pipe's id. Pipes with an empty id or an empty shape are skipped
        /// before any query, and the shape copy is released in the outer finally.
        /// </summary>
        private void AddOverlappingPipeIdsByOriginalPipe(IFeature foundFeature, IFogElement pipeElement, Dictionary<string, List<string>> processedPipeIds)
        {
            IPolyline originalGeometry = null;
            List<string> overlappingPipesIds = null;
            try
            {
                IFogField idField = pipeElement.Fields.IDField;
                string oidFieldName = pipeElement.Fields.OIDFieldName;
                string shapeFieldName = pipeElement.Fields.ShapeFieldName;
                string columns = ArcGisSystem.FogQueryConstructor.MakeFieldsList(new[] { oidFieldName, idField.ESRIName, shapeFieldName });
                IFeatureClass pipeFeatureClass = pipeElement.ESRIFeatureClass;
                // Character-length function name from the pipe workspace's SQL syntax, used to
                // exclude empty ids from the search.
                string funcName = (pipeElement.Workspace as ISQLSyntax).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);

                string processedPipeId = (GdbUtils.GetRowValue(foundFeature, idField.ESRIIndex) as string);
                if (string.IsNullOrEmpty(processedPipeId) || GeometryUtils.IsNullOrEmpty(foundFeature.Shape))
                {
                    return;
                }

                originalGeometry = (IPolyline)foundFeature.ShapeCopy;
                ITopologicalOperator topOperForOriginalGeometry = (ITopologicalOperator)originalGeometry;
                // Buffers a copy, so the feature's own shape is left unchanged; the radius is
                // cached after its first computation.
                IGeometry boundingGeometry = topOperForOriginalGeometry.Buffer(ProximityBufferRadius);
                // The where clause excludes the pipe itself by object id, as well as any pipe with
                // a null or zero-length id. The spatial part keeps only pipes that intersect the
                // buffer.
                ISpatialFilter searchFilter = GdbUtils.CreateSpatialFilter(columns,
                                                                           string.Format(
                                                                               "({0}<>{1}) AND ({2} IS NOT NULL) AND ({3}({2})>0)", oidFieldName, foundFeature.OID,
                                                                               idField.ESRIName, funcName),
                                                                           boundingGeometry, shapeFieldName,
                                                                           esriSpatialRelEnum.esriSpatialRelIntersects);
                FOGCursor pipeCursor = FOGCursor.MakeSearchCursor(pipeFeatureClass, searchFilter, true);
                try
                {
                    foreach (IFeature intersectedItem in pipeCursor.Features)
                    {
                        string itemPipeId = (GdbUtils.GetRowValue(intersectedItem, idField.ESRIIndex) as string);

                        // Candidates whose id is already a dictionary key are skipped, as are
                        // those with an empty shape or id.
                        if (!GeometryUtils.IsNullOrEmpty(intersectedItem.Shape)
                            && !string.IsNullOrEmpty(itemPipeId) &&
                            !processedPipeIds.ContainsKey(itemPipeId))
                        {
                            IPolyline otherPipeGeometry = (IPolyline)intersectedItem.ShapeCopy;
                            try
                            {
                                if (IsPipeIntersectingOriginal(boundingGeometry, originalGeometry, otherPipeGeometry))
                                {
                                    if (overlappingPipesIds == null)
                                    {
                                        overlappingPipesIds = new List<string>();
                                    }
                                    overlappingPipesIds.Add(itemPipeId);
                                }
                            }
                            finally
                            {
                                // Each copied candidate shape is released after the test, whether
                                // or not it matched.
                                CommonUtils.ReleaseComObject(otherPipeGeometry);
                            }
                        }
                    }
                }
                finally
                {
                    if (pipeCursor != null)
                    {
                        pipeCursor.Dispose();
                    }
                }

                // The buffer and filter are released after the cursor is disposed, since both were
                // used only by the search.
                CommonUtils.ReleaseComObjects(boundingGeometry, searchFilter);

                if (overlappingPipesIds != null && overlappingPipesIds.Count > 0)
                {
                    // A pipe id can come up again when several features share it; the first
                    // feature with overlaps keeps its list and later ones are dropped.
                    if (!processedPipeIds.ContainsKey(processedPipeId))
                    {
                        processedPipeIds.Add(processedPipeId, overlappingPipesIds);
                    }
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(originalGeometry);
            }
        }

        /// <summary>
        /// Computed on first read and cached; any value below double.Epsilon, including the initial
        /// 0.0, triggers the computation.
        /// </summary>
        public double ProximityBufferRadius
        {
            get
            {
                if (m_proximityBufferRadius<double.Epsilon)
                {
                    m_proximityBufferRadius = GetProximityRadius(Structure[StructureConstants.Pipes.ELEMENT_NAME]);
                }
                return m_proximityBufferRadius;
            }
        }

        /// <summary>
        /// Returns 0.1 unchanged for any spatial reference that is not geographic, so the buffer
        /// then reads it in that reference's own linear units. For a geographic reference it is
        /// converted from metres to decimal degrees.
        /// </summary>
        private static double GetProximityRadius(IFogElement pipeElement)
        {
            double proximityThreshold = DEFAULT_PROXIMITY_THRESHOLD_IN_METERS;
            if (pipeElement.ESRISpatialReference is IGeographicCoordinateSystem)
            {
                proximityThreshold = CommonUtils.ConvertUnit
                    (proximityThreshold, esriUnits.esriMeters, esriUnits.esriDecimalDegrees);
            }
            return proximityThreshold;
        }

        /// <summary>
        /// Intersects the buffer with the other pipe as a line and accepts the pair when the part
        /// inside the buffer is at least as long as the shorter of the two pipes. For example, an
        /// original of length 10 and another of length 4 lying wholly inside gives 4 ≥ min(4, 10),
        /// so it is accepted. Another of length 20 with 9.5 inside gives 9.5 &lt; 10, so it is not.
        /// </summary>
        private bool IsPipeIntersectingOriginal(IGeometry bufferAroundOriginalGeometry,
                                                IPolyline originalPipeGeometry, IPolyline otherPipeGeometry)
        {
            try
            {
                ITopologicalOperator topOper = (ITopologicalOperator)bufferAroundOriginalGeometry;
                IPolyline intersect = (IPolyline)topOper.Intersect((IGeometry)otherPipeGeometry, esriGeometryDimension.esriGeometry1Dimension);
                bool successfulIntersection = !intersect.IsEmpty
                                              && intersect.Length >= Math.Min(otherPipeGeometry.Length,
                                                                               originalPipeGeometry.Length);
                CommonUtils.ReleaseComObject(intersect);
                return successfulIntersection;
            }
            catch (Exception ex)
            {
                // Any geometry failure is traced and treated as no overlap, so one bad shape does
                // not stop the scan.
                Trace.WriteLine(ex.ToString());
                return false;
            }
        }
    }
}
