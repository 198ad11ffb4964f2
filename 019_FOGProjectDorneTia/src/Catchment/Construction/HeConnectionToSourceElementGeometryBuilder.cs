using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Interfaces;
using ILookup = System.Linq.ILookup<string, FOG.Interfaces.IFogConnectionTableRow>;

namespace FOG.Project.DorneTia.Catchment.Construction
{
    public abstract class HeConnectionToSourceElementGeometryBuilder
    {
        #region Fields

        private Dictionary<string, SimplifiedRunoffSource> m_involvedRunoffSources;
        private IFogConnectionRowEditingSession m_involvedConnectionsEditing;
        private IDictionary<string, SimplifiedConnectionPoint> m_involvedConnectionPoints;

        #endregion

        #region HeAssignGeometryBuilder Members

        public IFogProgressBar ProgressBar
        {
            get;
            set;
        }

        public IFogStructure Structure
        {
            get;
            set;
        }

        public IFogElement AreaElement
        {
            get;
            set;
        }

        /// <summary>
        /// Selected source areas only will be used
        /// </summary>
        public bool UseSelectedAreasOnly
        {
            get;
            set;
        }

        private HeCoreCatchmentEngine CatchmentEngine
        {
            get
            {
                return (HeCoreCatchmentEngine)Structure.Catchment;
            }
        }

        private IHeCatchmentModel CatchmentModel
        {
            get
            {
                return CatchmentEngine.CatchmentModel;
            }
        }

        #endregion

        public void Build()
        {
            if (ProgressBar == null)
            {
                // problem in engineering, but usually it is acceptable, when the main logic doesn't know where to show progress
                // so it is not a warning and ignore silently
                ProgressBar = new DummyProgressBar(); 
            }

            ProgressBar.PrepareWeightedTaskSharing(1, 1, 1, 2, 3);
            ProgressBar.Message = AreaElement.LayerName + " " + Resources.PROCESSING;

            using (var progressLock = ProgressBar.CreateShareCoverer())
            {
                m_involvedRunoffSources = CollectInvolvedRunoffSourceIds(progressLock);
            }
            if (m_involvedRunoffSources.Count == 0)
            {
                return;
            }

            using (ProgressBar.CreateShareCoverer())
            {
                m_involvedConnectionsEditing = StartInvolvedConnectionEditing(m_involvedRunoffSources.Keys);
            }
            if (m_involvedConnectionsEditing.Connections.Count == 0)
            {
                return;
            }
            using (var progressLock = ProgressBar.CreateShareCoverer())
            {
                m_involvedConnectionPoints =
                    GetInvolvedConnectionPoints(m_involvedConnectionsEditing.Connections.Select(connection => connection.ConnectionPointID).Distinct(),
                                                progressLock);
            }

            using (var progressLock = ProgressBar.CreateShareCoverer())
            {
                UpdateRunoffSourceValues(progressLock);
            }
            using (var progressLock = ProgressBar.CreateShareCoverer())
            {
                UpdateConnectionGeometries(progressLock);
            }

            m_involvedRunoffSources = null;
            m_involvedConnectionPoints = null;
            m_involvedConnectionsEditing = null;
        }

        /// <summary>
        /// Edits the connections internally given by local id list
        /// </summary>
        /// <param name="runoffSourceIds">The ids</param>
        private IFogConnectionRowEditingSession StartInvolvedConnectionEditing(IEnumerable<string> runoffSourceIds)
        {
            string queryString = CreateConnectionsQuery(runoffSourceIds);
            return CatchmentEngine.ConnectionRowDataset.EditConnections(queryString);
        }

        private string CreateConnectionsQuery(IEnumerable<string> runoffSourceIds)
        {
            var connectionElement = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            var catchmentQuery = FogQueryConstructor.FieldEquals(connectionElement, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME, AreaElement.DBName);
            var sourceIdInSetQuery = FogQueryConstructor.IdFieldInList(
                connectionElement,
                StructureConstants.ConnectionTable.CATCHMENT_ID,
                runoffSourceIds);
            return FogQueryConstructor.And(catchmentQuery, sourceIdInSetQuery);
        }

        private Dictionary<string, SimplifiedRunoffSource> CollectInvolvedRunoffSourceIds(IFogProgressBar progressBar)
        {
            var result = new Dictionary<string, SimplifiedRunoffSource>();
            var involvedSourceIds = ((HeConnectionTableRowsDataset)CatchmentEngine.ConnectionRowDataset).GetRunoffSourceIdsForDataset(AreaElement.DBName);
            
            if (!involvedSourceIds.Any())
            {
                return result;
            }
            
            var sourceFilter = GdbUtils.CreateQueryFilter(
            AreaElement.MakeFieldsList(true, true, AreaElement.Fields.IDFieldName),
                FogQueryConstructor.IdFieldInList(AreaElement, AreaElement.Fields.IDFieldName, involvedSourceIds)
            );
            int sourceCount = AreaElement.ESRIFeatureClass.FeatureCount(sourceFilter);
            progressBar.Initialize(null, sourceCount);

            using (FOGCursor featureCursor = UseSelectedAreasOnly ? 
                FOGCursor.MakeSearchCursor(AreaElement.ESRIFeatureLayer, sourceFilter, true, CursorOptions.OnlySelection) 
                    : FOGCursor.MakeSearchCursor(AreaElement.ESRIFeatureClass, sourceFilter, true))
            {
                foreach (IFeature sourceFeature in featureCursor.Rows)
                {
                    progressBar.Step();
                    var sourceId = AreaElement.GetRowValue<string>(sourceFeature, AreaElement.Fields.IDFieldName);
                    if (GeometryUtils.IsNullOrEmpty(sourceFeature.Shape) == false && 
                        result.ContainsKey(sourceId) == false)
                    {
                        var simplifiedShape = 
                            CatchmentEngine.SingleConnectionPointGeometryBuilder.SimplifyRunoffSourceGeometry(sourceFeature.Shape);
                        result.Add(sourceId, new SimplifiedRunoffSource
                                                 {
                                                     Id = sourceId,
                                                     SimplifiedShape = simplifiedShape
                                                 });
                    }
                }
            }
            return result;
        }

        private IDictionary<string, SimplifiedConnectionPoint> GetInvolvedConnectionPoints(
            IEnumerable<string> connectionPointIds, IFogProgressBar progressBar)
        {
            var result = new Dictionary<string, SimplifiedConnectionPoint>();
            var pointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            var pointsFilter = GdbUtils.CreateQueryFilter(
                pointElement.MakeFieldsList(true, true, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID),
                FogQueryConstructor.IdFieldInList(pointElement, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, connectionPointIds)
            );

            int pointCount = pointElement.ESRIFeatureClass.FeatureCount(pointsFilter);
            progressBar.Initialize(null, pointCount);

            using (var featureCursor = FOGCursor.MakeSearchCursor(pointElement.ESRIFeatureClass, pointsFilter, true))
            {
                foreach (IFeature pointFeature in featureCursor.Features)
                {
                    progressBar.Step();
                    if (GeometryUtils.IsNullOrEmpty(pointFeature.Shape))
                    {
                        continue;
                    }
                    var pointId = pointElement.GetRowValue<string>(pointFeature, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                    if (result.ContainsKey(pointId))
                    {
                        continue;
                    }
                    var simplifiedShape = 
                        CatchmentEngine.SingleConnectionPointGeometryBuilder.SimplifyConnectionPointGeometry(pointFeature.Shape);
                    var pointDescription = new SimplifiedConnectionPoint
                    {
                        Id = pointId,
                        SimplifiedShape = simplifiedShape
                    };
                    result[pointId] = pointDescription;
                }
            }
            return result;
        }

        private void UpdateRunoffSourceValues(IFogProgressBar progressBar)
        {
            PrepareRunoffSourceUpdate();

            ILookup connectionRowsByRunoffSourceId = m_involvedConnectionsEditing.Connections.ToLookup(connectionRow => connectionRow.CatchmentID);
            var catchmentDataset = CatchmentModel.CreateRunoffSourceDataset(AreaElement);
            var sourceFilter = GdbUtils.CreateQueryFilter(
                AreaElement.MakeFieldsList(true, false, AreaElement.Fields.IDFieldName),
                FogQueryConstructor.FieldIsNotNull(AreaElement, AreaElement.Fields.IDFieldName)
            );
            var sourceCount = GdbUtils.GetFeatureCount(AreaElement.ESRIFeatureClass, sourceFilter);
            progressBar.Initialize(null, sourceCount);
            using (FOGCursor updateCursor = UseSelectedAreasOnly ? 
                FOGCursor.MakeUpdateCursor(AreaElement.ESRIFeatureLayer, sourceFilter, CursorOptions.OnlySelection) : 
                FOGCursor.MakeUpdateCursor(AreaElement.ESRIFeatureClass, sourceFilter))
            {
                foreach (IFeature sourceFeature in updateCursor.Rows)
                {
                    progressBar.Step();
                    var sourceId = AreaElement.GetRowValue<string>(sourceFeature, AreaElement.Fields.IDFieldName);
                    IEnumerable<IFogConnectionTableRow> connectionRows = Enumerable.Empty<IFogConnectionTableRow>();
                    if (connectionRowsByRunoffSourceId.Contains(sourceId))
                    {
                        connectionRows = connectionRowsByRunoffSourceId[sourceId];
                    }
                    var areaAssignment = CreateAreaAssignment(connectionRows);
                    catchmentDataset.SetConnectionPointReferenceToRunoffSource(sourceFeature, areaAssignment);
                }
            }
        }

        protected abstract IFogRunoffAreaAssignment CreateAreaAssignment(IEnumerable<IFogConnectionTableRow> connectionRows);

        /// <summary>
        /// Adding possible not existing catchment column
        /// </summary>
        protected virtual void PrepareRunoffSourceUpdate()
        {
            
        }

        private void UpdateConnectionGeometries(IFogProgressBar progressBar)
        {
            progressBar.Initialize(null, m_involvedConnectionsEditing.Connections.Count);
            foreach (HeConnectionTableRow connectionRow in m_involvedConnectionsEditing.Connections)
            {
                progressBar.Step();
                var geom = CreateConnectionGeometry(connectionRow);
                connectionRow.Geometry = geom;
                connectionRow.SetChanged();
            }
            m_involvedConnectionsEditing.SaveChanges();
        }

        private IGeometry CreateConnectionGeometry(IFogConnectionTableRow connectionRow)
        {
            if (string.IsNullOrEmpty(connectionRow.ConnectionPointID) ||
                string.IsNullOrEmpty(connectionRow.CatchmentID))
            {
                return CreateConnectionGeometry(null, null);
            }
            SimplifiedConnectionPoint pointDescription;
            SimplifiedRunoffSource sourceDescription;
            if (!m_involvedConnectionPoints.TryGetValue(connectionRow.ConnectionPointID, out pointDescription) ||
                !m_involvedRunoffSources.TryGetValue(connectionRow.CatchmentID, out sourceDescription))
            {
                return CreateConnectionGeometry(null, null);
            }
            return CreateConnectionGeometry(pointDescription.SimplifiedShape, sourceDescription.SimplifiedShape);
        }

        private IGeometry CreateConnectionGeometry(IGeometry connectionPointGeometry, IGeometry catchmentOrSiteGeometry)
        {
            return CatchmentEngine.CreateConnectionGeometry(connectionPointGeometry, catchmentOrSiteGeometry);
        }

        private class SimplifiedConnectionPoint
        {
            public IGeometry SimplifiedShape
            {
                get;
                set;
            }

            public string Id
            {
                get;
                set;
            }
        }

        private class SimplifiedRunoffSource
        {
            public IGeometry SimplifiedShape
            {
                get;
                set;
            }

            public string Id
            {
                get;
                set;
            }
        }
    }
}
