/*
 * Looks up the sewer types of connection points by ID with a single attribute query on
 * ConnectionPointElement, which must be set before use. The result maps each found ID to its type,
 * and a null type is reported as Unknown. IDs with no matching row are simply absent from the
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment
{
    public class HeConnectionPointsSewerTypeFinder
    {
        public IFogElement ConnectionPointElement { get; set; }

        public Dictionary<string, HeSewerType> GetConnectionPointTypes(IEnumerable<string> connectionPointsIds)
        {
            var result = new Dictionary<string, HeSewerType>();
            // An empty ID list returns an empty dictionary without touching the database. The IDs
            // are enumerated again when the filter is built.
            if (!connectionPointsIds.Any()) return result;


            // Only the ID and type fields are requested, and the query is limited to the given
            // IDs.
            var searchFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(ConnectionPointElement,
                                                                                  true, false,
                                                                                  StructureConstants.ConnectionPoints.CONNECTION_POINT_ID,
                                                                                  HeStructureConstants.ConnectionPoints.TYPE),
                                                          FOG.Common.ArcGisSystem.FogQueryConstructor.IdFieldInList(ConnectionPointElement,
                                                                                                         StructureConstants.ConnectionPoints.CONNECTION_POINT_ID,
                                                                                                         connectionPointsIds));

            using (var cursor = FOGCursor.MakeSearchCursor(ConnectionPointElement.ESRIFeatureClass, searchFilter, true))
            {
                foreach (var connectionPoint in cursor.Rows)
                {
                    var connectionPointId =
                        ConnectionPointElement.GetRowValue<string>(connectionPoint,
                                                                   StructureConstants.ConnectionPoints
                                                                                     .CONNECTION_POINT_ID);
                    var connectionPointType = ConnectionPointElement.GetNullableRowValue<HeSewerType>(connectionPoint, HeStructureConstants.ConnectionPoints.TYPE);

                    // Indexer assignment means a duplicate ID keeps the type of the last row read
                    // instead of throwing.
                    result[connectionPointId] = connectionPointType ?? HeSewerType.Unknown;
                }
            }

            return result;
        }
    }
}
