/*
 * Finds, for each topology error, the involved feature that shares the longest boundary with the
 * error shape, and attaches a fixing suggestion that points at that feature.
 * AddErrorFixingSuggestions copies the error shapes into a scratch polygon class, keyed by each
 * error's position in the error array. CollectBugfixingSuggestions intersects that class with each
 * involved topology class, and ProcessIntersectionsWithClass keeps the feature with the longest
 * intersection curve for each error index. The stored length is then replaced by the error area
 * divided by the cached area of the chosen feature. The two mutable fields live only for one
 * AddErrorFixingSuggestions call, and the scratch class must exist before collection runs.
 */
namespace FOG.Project.Topology.Fixing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Common.Properties;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    public class FogTopologyErrorCorrectionByLongestEdgeStrategy : FogTopologyErrorCorrectionStrategy
    {
        /// <summary>
        /// Holds each error's zero-based position in the array given to CreateErrorFeatureClass;
        /// that position is the only link from intersection rows back to the error objects.
        /// </summary>
        private const string ERROR_ID_FIELD = "ErrorId";
        private const string ERROR_CLASS_NAME = "Errors";

        /// <summary>
        /// Set at the start of AddErrorFixingSuggestions and cleared at its end;
        /// CreateErrorFeatureClass reads it, so it must be assigned before the scratch class is
        /// built.
        /// </summary>
        private ISpatialReference m_errorsSpatialReference;
        private IFeatureClass m_errorFeatureClass;

        private readonly IQuickIntersectionClassConstructor m_intersectionClassConstructor;

        public FogTopologyErrorCorrectionByLongestEdgeStrategy(IQuickIntersectionClassConstructor intersectionClassConstructor)
        {
            Name = Resources.TOPOLOGY_ERROR_FIXING_LONGEST_SHARED_EDGE;
            m_intersectionClassConstructor = intersectionClassConstructor;
        }

        public override void AddErrorFixingSuggestions(IFogTopologyErrors errors, IFogProgressBar progressBar)
        {
            // Finding errors
            IFogTopologyError[] errorsArray = errors.ToArray();
            // The spatial reference comes from the first error with a non-empty shape; if every
            // shape is null or empty, no scratch class is built and no suggestions are added.
            IFogTopologyError erFirst = errorsArray.FirstOrDefault(error => !GeometryUtils.IsNullOrEmpty(error.Shape));
            if (erFirst == null)
                return;

            m_errorsSpatialReference = erFirst.Shape.SpatialReference;
            // Ids are written in array order, so the index matching below depends on walking the
            // same errorsArray in the same order.
            m_errorFeatureClass = CreateErrorFeatureClass(errorsArray);

            // Collecting suggestions
            var bugfixingInfoByErrorIndex = CollectBugfixingSuggestions();

            // Adding suggestions to errors
            progressBar.Initialize(null, errorsArray.Length);
            // Mirrors the id written into the scratch class, so it advances for every error,
            // including those that got no suggestion.
            int errorIndex = 0;
            foreach (var error in errorsArray)
            {
                progressBar.Step();
                FogTopologyErrorFixingInfo bugfixingInfo;
                if (bugfixingInfoByErrorIndex.TryGetValue(errorIndex, out bugfixingInfo))
                {
                    // A null area from the cache is treated as 0, which makes the ratio below 0.
                    double? errorGeometryArea = InvolvedFogAreasCacheForTopology.GetArea(bugfixingInfo.TopologyFeatureClass, bugfixingInfo.OID);
                    double areaOfGreatestRecipient = errorGeometryArea.HasValue ? errorGeometryArea.GetValueOrDefault() : 0;
                    double stripArea = GetShapeAreaInCalculationUnits(error.Shape, CalculationSpatialReference);

                    // Overwrites the edge length stored during collection with a ratio; a 2-unit
                    // strip against a 50-unit recipient gives 0.04, and a zero recipient area
                    // gives 0 instead of a division by zero.
                    bugfixingInfo.AreaRelativeToGreatestRecipient = areaOfGreatestRecipient != 0 ? stripArea / areaOfGreatestRecipient : 0;
                    error.AddErrorFixingSuggestion(bugfixingInfo);
                }

                errorIndex++;
            }

            // Cleaning resources
            m_errorFeatureClass = null;
            m_errorsSpatialReference = null;
        }

        /// <summary>
        /// This method returns a mutable dictionary containing error's index as a key and bugfixing info as a value.
        /// </summary>
        /// <returns>Dictionary containing bugfixing information for each error (not all errors have to be here).</returns>
        private Dictionary<int, FogTopologyErrorFixingInfo> CollectBugfixingSuggestions()
        {
            // Resets the shared constructor first, so settings from an earlier use do not carry
            // over, then uses the scratch class's own tolerance for clustering.
            m_intersectionClassConstructor.ResetToDefault();
            m_intersectionClassConstructor.ClusterTolerance = m_errorFeatureClass.GetSpatialReference().GetSpatialReferenceTolerance();
            m_intersectionClassConstructor.InnerClass = m_errorFeatureClass;
            m_intersectionClassConstructor.AttributeJoiningPolicy = QuickIntersectionAttributes.BothClassesAttributes;
            m_intersectionClassConstructor.OutputGeometryType = QuickIntersectionOutputGeometry.IntersectionGeometryWithFullCoincidences;

            var bugfixingInfoByErrorIndex = new Dictionary<int, FogTopologyErrorFixingInfo>();
            foreach (var topologyFeatureClass in FogTopologyInvolvedItems.InvolvedClasses)
            {
                m_intersectionClassConstructor.ContainerClass = topologyFeatureClass.FeatureClass;
                // Limits each container class to the OIDs involved in the topology, so features
                // outside the errors are not intersected.
                string idsInListClause = FogQueryConstructor.OidInList((ITable)topologyFeatureClass.FeatureClass, FogTopologyInvolvedItems.GetInvolvedOids(topologyFeatureClass));
                var queryFilter = GdbUtils.CreateQueryFilter(string.Empty, idsInListClause);
                var intersectionClass = m_intersectionClassConstructor.CreateIntersection(queryFilter);
                // One dictionary is shared across all classes, so the winner for an error is the
                // longest edge over every involved class, not per class.
                ProcessIntersectionsWithClass(topologyFeatureClass, intersectionClass, bugfixingInfoByErrorIndex);
            }

            return bugfixingInfoByErrorIndex;
        }


        /// <summary>
        /// Creates scratch class with errors.
        /// </summary>
        /// <param name="errors">Errors presented by <see cref="IFogTopologyError"/>.</param>
        /// <returns>Scratch feature class where each feature has geometry of the error and value <see cref="ERROR_ID_FIELD"/></returns>
        private IFeatureClass CreateErrorFeatureClass(IEnumerable<IFogTopologyError> errors)
        {
            IFeatureWorkspace scratchWorkspace;
            // The provider is disposed right after the workspace is created; the workspace itself
            // is used afterwards.
            using (var scratchWorkspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = scratchWorkspaceProvider.CreateWorkspace();
            }

            var fields = new List<IField>
                             {
                                 GdbUtils.CreateField(ERROR_ID_FIELD, ERROR_ID_FIELD, esriFieldType.esriFieldTypeInteger, 8, 0, true)
                             };
            IFeatureClass ret = GdbUtils.CreateFeatureClass((IWorkspace)scratchWorkspace, ERROR_CLASS_NAME, esriGeometryType.esriGeometryPolygon, m_errorsSpatialReference, fields);
            ((IFeatureClassLoad)ret).LoadOnlyMode = true;

            try
            {
                int idIndex = ret.FindField(ERROR_ID_FIELD);
                using (var insertCursor = FOGCursor.MakeInsertCursor(ret))
                {
                    int currentErrorIndex = 0;
                    foreach (var error in errors)
                    {
                        IFeatureBuffer featureBuffer = ret.CreateFeatureBuffer();
                        featureBuffer.Shape = error.Shape.CreateCopy<IGeometry>();
                        // The id advances for every error in the sequence, whatever its shape,
                        // keeping ids aligned with errorsArray positions.
                        featureBuffer.set_Value(idIndex, currentErrorIndex);
                        insertCursor.InsertFeature(featureBuffer);
                        currentErrorIndex++;
                    }
                }
            }
            finally
            {
                ((IFeatureClassLoad)ret).LoadOnlyMode = false;
            }

            return ret;
        }

        private void ProcessIntersectionsWithClass(IFogTopologyFeatureClass topologyFeatureClass, IFeatureClass intersectionsClass, Dictionary<int, FogTopologyErrorFixingInfo> bugfixingInfos)
        {
            int idField = intersectionsClass.FindField(ERROR_ID_FIELD);
            // The topology feature's OID column is looked up as "FID_" plus the class name, so a
            // class named Parcels is read from FID_Parcels.
            string oidField = "FID_" + topologyFeatureClass.FeatureClass.GetFeatureClassName();
            int topoClassOidField = intersectionsClass.FindField(oidField);

            // A missing id or OID column throws, so one bad intersection output stops the whole
            // strategy.
            if (idField < 0)
                throw new Exception("Can't find error id field in errors class");

            if (topoClassOidField < 0)
                throw new Exception("Can't find topology item oid field in errors class");

            using (var featureCursor = FOGCursor.MakeSearchCursor(intersectionsClass, null, true))
            {
                foreach (var intersection in featureCursor.Features)
                {
                    if (GeometryUtils.IsNullOrEmpty(intersection.Shape))
                    {
                        continue;
                    }

                    // Rows with a null OID or a null error id are skipped.
                    int? oidInTopoFeatureClass = intersection.GetRowValue(topoClassOidField).ToNullableType<int>();
                    int? errorId = intersection.GetRowValue(idField).ToNullableType<int>();
                    if (oidInTopoFeatureClass.HasValue && errorId.HasValue)
                    {
                        // Lengths are measured after projecting to CalculationSpatialReference, so
                        // edges from classes in different references can be compared.
                        IGeometry shape = intersection.ShapeCopy.Project<IGeometry>(CalculationSpatialReference);
                        var curve = (ICurve) shape;

                        FogTopologyErrorFixingInfo info;
                        // The first intersection creates the entry and later ones replace it only
                        // when strictly longer; lengths 3, 5, 5 keep the first 5-unit feature.
                        if (!bugfixingInfos.TryGetValue(errorId.Value, out info))
                        {
                            bugfixingInfos[errorId.Value] = new FogTopologyErrorFixingInfo
                                                                {
                                                                    FixingStrategy = this,
                                                                    OID = oidInTopoFeatureClass.Value,
                                                                    TopologyFeatureClass = topologyFeatureClass,
                                                                    AreaRelativeToGreatestRecipient = curve.Length  // Using length because this value will be normalized
                                                                };
                        }
                        else if(info.AreaRelativeToGreatestRecipient < curve.Length)
                        {
                            info.OID = oidInTopoFeatureClass.Value;
                            info.AreaRelativeToGreatestRecipient = curve.Length;
                            info.TopologyFeatureClass = topologyFeatureClass;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Supplies the corrector that applies suggestions produced by this strategy.
        /// </summary>
        public override IFogTopologyErrorCorrector CreateErrorCorrector()
        {
            return new FogTopologyErrorCorrectorByLongestEdge();
        }
    }
}
