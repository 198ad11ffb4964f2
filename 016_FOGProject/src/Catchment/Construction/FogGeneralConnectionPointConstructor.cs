/*
 * Links a connection point to the catchment areas its geometry intersects by writing rows to a
 * connection table. AddConnectionsToCatchment reads the relationship type from Structure, finds
 * catchment IDs with a spatial query, and hands them to a strategy that a subclass supplies
 * through InstantiateConnectionConstructor. SourceConnectionConstructor filters and adds rows
 * according to the relationship type, while OriginAreaConnectionConstructor writes nothing.
 * Structure must be set before AddConnectionsToCatchment is called.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;

namespace FOG.Project.Catchment.Construction
{
    /// <summary>
    /// Handling Connections from Source Areas to Connection Points
    /// </summary>
    public abstract class FogGeneralConnectionPointConstructor
    {
        protected abstract IConnectionConstructor InstantiateConnectionConstructor();
        protected interface IConnectionConstructor
        {
            void AddConnectionsToAreas(HashSet<string> catchmentIds, string connectionPointID);
        }

        private IConnectionConstructor m_connectionConstructor;
        public IFogStructure Structure { get; set; }
        /// <summary>
        /// Created on first access and cached; if the subclass returns null, it is asked again on
        /// every access and AddConnectionsToCatchments then throws.
        /// </summary>
        protected IConnectionConstructor ConnectionConstructor
        {
            get
            {
                if (m_connectionConstructor == null) 
                    m_connectionConstructor = InstantiateConnectionConstructor();
                return m_connectionConstructor;
            }
        }

        protected void AddConnectionsToCatchment(IGeometry geometry, string connectionPointID)
        {
            FogCatchmentRelationshipType relationshipType = Structure.Catchment.CatchmentRelationshipType;
            // With None no connection rows are wanted, so the spatial query is skipped entirely.
            if (relationshipType == FogCatchmentRelationshipType.None) return;

            IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            HashSet<string> catchmentIds = GetCatchmentIdsIntersectingConnectionPoint(geometry, catchmentElement);
            if (catchmentIds.Count > 0)
                AddConnectionsToCatchments(catchmentIds, connectionPointID);
        }

        private void AddConnectionsToCatchments(HashSet<string> catchmentIds, string connectionPointID)
        {
            if (ConnectionConstructor == null)
                throw new System.InvalidOperationException("ConnectionConstructor is not initialized");
            ConnectionConstructor.AddConnectionsToAreas(catchmentIds, connectionPointID);
        }

        private static HashSet<string> GetCatchmentIdsIntersectingConnectionPoint(IGeometry geometry, IFogElement catchmentElement)
        {
            HashSet<string> catchmentIds = new HashSet<string>();
            // The geometry is copied and projected into the catchment layer's spatial reference so
            // the intersect test compares coordinates in the same system; the copy is released
            // once the cursor is done.
            IGeometry targetGeometry = GeometryUtils.CopyAndProject(geometry, catchmentElement.ESRISpatialReference);
            // Only catchments with a non-null ID match; empty IDs are dropped in the loop below.
            ISpatialFilter filter = GdbUtils.CreateSpatialFilter(string.Empty, $"{catchmentElement.Fields.IDField.ESRIName} IS NOT NULL",
                targetGeometry, catchmentElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
            using (var cursor = FOGCursor.MakeSearchCursor(catchmentElement.ESRIFeatureClass, filter, true))
            {
                int idField = catchmentElement.Fields.IDField.ESRIIndex;
                string id;
                foreach (IFeature feature in cursor.Features)
                {
                    // The cast throws InvalidCastException if the ID field holds a non-string
                    // value; duplicate IDs collapse in the set.
                    id = (string) feature.GetRowValue(idField);
                    if (!string.IsNullOrEmpty(id))
                        catchmentIds.Add(id);
                }
            }
            filter.ReleaseComObject();
            targetGeometry.ReleaseComObject();
            return catchmentIds;
        }
        /// <summary>
        /// Stub class to resolve circularity of source areas and origin areas
        /// </summary>
        protected class OriginAreaConnectionConstructor : IConnectionConstructor
        {
            /// <summary>
            /// Writes nothing, so a subclass returning this strategy records no connections.
            /// </summary>
            public void AddConnectionsToAreas(HashSet<string> catchmentIds, string connectionPointID) { }
        }

        protected class SourceConnectionConstructor : IConnectionConstructor
        {
            public IFogStructure Structure { get; set; }

            /// <summary>
            /// Throws InvalidCastException unless Structure.Catchment implements
            /// IFogSourceAreasEngine.
            /// </summary>
            private IFogConnectionRowDataset ConnectionRowDataset => ((IFogSourceAreasEngine)Structure.Catchment).ConnectionRowDataset;


            public void AddConnectionsToAreas(HashSet<string> catchmentIds, string connectionPointID)
            {
                FogCatchmentRelationshipType relationshipType = Structure.Catchment.CatchmentRelationshipType;

                string queryAddition =
                    FogQueryConstructor.ForElement(Structure[StructureConstants.ConnectionTable.ELEMENT_NAME])
                        .IdFieldInList(StructureConstants.ConnectionTable.CATCHMENT_ID, catchmentIds);
                // The session is loaded only with existing rows whose catchment ID is in the found
                // set.
                IFogConnectionRowEditingSession connectionSession = ConnectionRowDataset.EditConnections(queryAddition);
                // For one-catchment types, a catchment that already has any connection is removed
                // from the caller's set, which is changed in place. Example: found {A, B} with an
                // existing row for A leaves {B}.
                if (relationshipType == FogCatchmentRelationshipType.OneCatchmentToOneConnection || 
                    relationshipType == FogCatchmentRelationshipType.OneCatchmentToManyConnections)
                    catchmentIds.ExceptWith(connectionSession.Connections.Select(conTableRow => conTableRow.CatchmentID));

                if (catchmentIds.Count > 0)
                {
                    if (relationshipType == FogCatchmentRelationshipType.OneCatchmentToOneConnection ||
                        relationshipType == FogCatchmentRelationshipType.ManyCatchmentsToOneConnection)
                    {
                        // For one-connection types a single catchment is linked; HashSet
                        // enumeration order is not defined, so which of several candidates is
                        // chosen is not fixed.
                        string catchmentID = catchmentIds.First();
                        connectionSession.Connections.Add(
                            new FogConnectionTableRow(catchmentID, connectionPointID, false));
                        connectionSession.SaveChanges();
                    }
                    else if (relationshipType == FogCatchmentRelationshipType.OneCatchmentToManyConnections ||
                             relationshipType == FogCatchmentRelationshipType.ManyCatchmentsToManyConnections)
                    {
                        // For many-connection types each remaining catchment gets its own row, and
                        // all rows are saved together.
                        foreach (string catchmentID in catchmentIds)
                            connectionSession.Connections.Add(
                                new FogConnectionTableRow(catchmentID, connectionPointID, false));
                        connectionSession.SaveChanges();
                    }
                }
            }
        }
    }
}
