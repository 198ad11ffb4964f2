using System.Collections.Generic;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Errors
{
    public class HeSiteToConnectionPointAssignErrorChecker : FogAssignErrorChecker
    {
        #region Fields

        protected RunoffSourceDescriptions m_runoffSourceDescriptions;
        private IHeRunoffSourceAssignmentDataset m_runoffDataset;

        #endregion

        /// <summary>
        /// The localized dataset holding the sites
        /// </summary>
        public IHeRunoffSourceAssignmentDataset RunoffDataset
        {
            get { return m_runoffDataset; }
            set
            {
                m_runoffDataset = value;
                IdField = m_runoffDataset.IdField;
            }
        }

        /// <summary>
        /// The catchment element against which the sites are checked
        /// </summary>
        public IFogElement CatchmentElement
        {
            get;
            set;
        }

        #region HeSiteToConnectionPointAssignErrorChecker Members

        protected override void DoCheck(IEnumerable<IFogRunoffSourceAssignment> rows)
        {
            var involvedAreaIds = CollectAssignTargetIdsInvolvedIntoConnections(rows);
            var involvedAreaIdSet = new HashSet<string>(involvedAreaIds);
            if (involvedAreaIdSet.Count == 0)
            {
                return;
            }
            m_runoffSourceDescriptions = CheckCustomErrorsAndConstructCompleteAreaDescriptions(involvedAreaIdSet, rows);
            CheckForNotExistingAreas(involvedAreaIdSet);
            CheckForAreasIntersectingCatchments();
            m_runoffSourceDescriptions.Dispose();
        }

        /// <summary>
        /// Checks the area row set for general errors and prepares geometry 
        /// and object id to be used in further checks (in one pass)
        /// </summary>
        /// <param name="areaIdSet">Identifiers of the areas that are checked for their spatial properties</param>
        /// <param name="rows">Connection rows</param>
        /// <returns>The descriptions of the areas found in the area row set</returns>
        private RunoffSourceDescriptions CheckCustomErrorsAndConstructCompleteAreaDescriptions(IEnumerable<string> areaIdSet, IEnumerable<IFogRunoffSourceAssignment> rows)
        {
            var runoffSourceDescriptions = new RunoffSourceDescriptions()
            {
                AreaGeometries = new GeometryBagClass()
                {
                    SpatialReference = ((IFogDataLayerSet) TargetElement).ESRISpatialReference
                }
            };

            var idFilterClause = FogQueryConstructor.IdFieldInList(IdField.ESRIName, areaIdSet);
            IQueryFilter areaFilter = GdbUtils.CreateQueryFilter(string.Empty, idFilterClause);
            using (var featureCursor = FOGCursor.MakeSearchCursor(((IFogDataLayerSet) TargetElement).ESRIFeatureClass, areaFilter, true))
            {
                foreach (IFeature feature in featureCursor.Features)
                {
                    ISimplifiedRowName rowDescription = CreateAreaRowDescription(feature);
                    var customErrors = CustomCheckForErrors(feature, rows);
                    if (customErrors != null && customErrors.Count > 0)
                        FoundErrors.AddRange(customErrors);
                    runoffSourceDescriptions.Add(rowDescription, feature.ShapeCopy);
                }
            }
            CommonUtils.ReleaseComObject(areaFilter);
            return runoffSourceDescriptions;
        }
        
        protected virtual ISimplifiedRowName CreateAreaRowDescription(IFeature feature)
        {
            string id = (string)GdbUtils.GetRowValue(feature, IdField.ESRIIndex);
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            return new SimplifiedRowName(feature.OID, id);
        }

        /// <summary>
        /// Check for polyline and area overlapping with site polygons and overlap polygons respectively
        /// </summary>
        private void CheckForAreasIntersectingCatchments()
        {
            var sourceGeometriesList = m_runoffSourceDescriptions.AreaGeometries;
            if (m_runoffSourceDescriptions.IsEmpty)
            {
                return;
            }
            
            GeometryUtils.Project(sourceGeometriesList, CatchmentElement.ESRISpatialReference);
            var sourceGeometries = (IGeometryCollection)sourceGeometriesList;
            GeometryUtils.BuildSpatialIndex(sourceGeometriesList);

            var filter = GdbUtils.CreateSpatialFilter(
                sourceGeometriesList,
                CatchmentElement.ESRIFeatureClass
            );
            filter.SubFields = CatchmentElement.MakeFieldsList(true, true);
            using (var featureCursor = FOGCursor.MakeSearchCursor(CatchmentElement.ESRIFeatureClass, filter, true))
            {
                var reportedIds = new HashSet<string>();
                foreach (IFeature feature in featureCursor.Features)
                {
                    var featurePolygon = (IPolygon)feature.ShapeCopy;
                    for (int i = 0, n = sourceGeometries.GeometryCount; i < n; ++i)
                    {
                        var geom = sourceGeometries.get_Geometry(i);
                        var description = m_runoffSourceDescriptions.AreaNames[i];
                        if (IsAreaInvalidlyIntersectingCatchment(geom, featurePolygon, description))
                        {
                            var id = description.Id;
                            if (reportedIds.Contains(id) == false)
                            {
                                FoundErrors.Add(
                                    new AssignmentError()
                                        {
                                            FeatureId = id,
                                            ErrorText = string.Format(Resources.MANUAL_ASSIGNMENT_OVERLAPS_CATCHMENTS, id)
                                        });
                                reportedIds.Add(id);
                            }
                        }
                    }
                    CommonUtils.ReleaseComObject(featurePolygon);
                }
            }
            CommonUtils.ReleaseComObject(filter);
        }

        /// <summary>
        /// Provides the way to set additional conditions for invalid catchment-area polygon intersections
        /// </summary>
        /// <param name="areaGeometry">The area geometry</param>
        /// <param name="catchmentArea">The geometry of the catchment area</param>
        /// <param name="areaDescription">The description of the area</param>
        /// <returns>True if the specified <paramref name="areaGeometry"/> intersects catchment area 
        /// in described catchment area's conditions; otherwise, false.</returns>
        protected virtual bool IsAreaInvalidlyIntersectingCatchment(IGeometry areaGeometry, IPolygon catchmentArea, ISimplifiedRowName areaDescription)
        {
            return GeometryUtils.IsReallyIntersectingArea(areaGeometry, catchmentArea);
        }
        #endregion

        /// <summary>
        /// Check each sourceId for the existence in the database
        /// </summary>
        /// <param name="sourceIdSet">The source ids.</param>
        private void CheckForNotExistingAreas(IEnumerable<string> sourceIdSet)
        {
            foreach (var sourceId in sourceIdSet)
            {
                if (m_runoffSourceDescriptions.ContainsSourceId(sourceId) == false)
                {
                    FoundErrors.Add(
                        new AssignmentError()
                            {
                                FeatureId = sourceId,
                                ErrorText = string.Format(FOG.Common.Properties.Resources.ASSIGNMENT_FEATURE_DOES_NOT_EXIST, sourceId)
                            });
                }
            }
        }

        #region Nested type: RunoffSourceDescriptions

        protected class RunoffSourceDescriptions : System.IDisposable
        {
            #region Constructors

            public RunoffSourceDescriptions()
            {
                AreaNames = new List<ISimplifiedRowName>();
                AreaIds = new HashSet<string>();
            }

            #endregion

            #region Properties

            public IGeometryBag AreaGeometries
            {
                get;
                set;
            }

            public List<ISimplifiedRowName> AreaNames
            {
                get;
                private set;
            }

            private HashSet<string> AreaIds
            {
                get;
                set;
            }

            public bool IsEmpty
            {
                get
                {
                    return AreaNames.Count == 0;
                }
            }

            #endregion

            #region Methods

            public void Add(ISimplifiedRowName sourceDescription, IGeometry sourceGeometry)
            {
                AreaIds.Add(sourceDescription.Id);
                AreaNames.Add(sourceDescription);
                ((IGeometryCollection)AreaGeometries).AddGeometry(sourceGeometry, ref CommonUtils.Missing, ref CommonUtils.Missing);
            }

            public bool ContainsSourceId(string sourceId)
            {
                return AreaIds.Contains(sourceId);
            }

            public void Dispose()
            {
                CommonUtils.ReleaseComObject(AreaGeometries);
                AreaNames.Clear();
            }

            #endregion
        }

        #endregion
    }
}
