using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Construction {
    /// <summary>
    ///     Represents a list of computed connection point geometries. Serves as a cache for geometries of points; uses the single connection point geometry builder to simplify the geometries.
    /// </summary>
    public class HeConnectionPointGeometryCollection {
        /// <summary>
        ///     Contains the geometries of the connection points
        /// </summary>
        private Dictionary<string, SimplifiedConnectionPoint> m_connectionPoints;

        #region properties

        /// <summary>
        ///     Gets or sets the structure.
        /// </summary>
        /// <value>
        ///     The structure.
        /// </value>
        public IFogStructure Structure { get; set; }

        /// <summary>
        ///     Gets the catchment engine.
        /// </summary>
        /// <value>
        ///     The catchment engine.
        /// </value>
        private HeCoreCatchmentEngine CatchmentEngine {
            get {
                return (HeCoreCatchmentEngine) Structure.Catchment;
            }
        }

        #endregion

        /// <summary>
        ///     Loads the connection point geometries between the connection points specified by their ids.
        /// </summary>
        /// <param name="connectionPointIds">The ids of the connection points to compute geometries for.</param>
        /// <param name="progressBar">The progress bar which indicates progress in the computation.</param>
        /// <exception cref="System.ArgumentNullException">connectionPointIds</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">connectionPointIds</exception>
        public void Load(IEnumerable<string> connectionPointIds, IFogProgressBar progressBar) {
            if (connectionPointIds == null) {
                throw new ArgumentNullException("connectionPointIds");
            }
            // The enumeration is materialized once, so the validation checks and the query do not
            // enumerate the source more than once.
            IEnumerable<string> connectionPointIdEnumeration = connectionPointIds as string[] ?? connectionPointIds.ToArray();
            // A null or empty id anywhere rejects the whole call before any query is made.
            if (connectionPointIdEnumeration.Any(string.IsNullOrEmpty)) {
                throw new ArgumentOutOfRangeException("connectionPointIds");
            }
            // An empty id list returns early and leaves the cache as it was, possibly still
            // unloaded.
            if (!connectionPointIdEnumeration.Any()) {
                return;
            }
            if (progressBar == null) {
                // A dummy progress bar lets the loop call Step without null checks.
                progressBar = new Common.ProgressBars.DummyProgressBar();
            }
            var connectionPoints = new Dictionary<string, SimplifiedConnectionPoint>();
            IFogElement connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(connectionPointElement, true, true, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID), FogQueryConstructor.IdFieldInList(connectionPointElement, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, connectionPointIdEnumeration));
            // The count uses the same filter as the cursor, so the maximum matches the number of
            // steps.
            int progressMaxPosition = connectionPointElement.ESRIFeatureClass.FeatureCount(queryFilter);
            progressBar.Initialize(null, progressMaxPosition);
            // The cache is replaced by a new dictionary, never merged with an earlier load, so ids
            // from a previous call disappear.
            m_connectionPoints = connectionPoints;
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(connectionPointElement.ESRIFeatureClass, queryFilter, true)) {
                foreach (IFeature feature in cursor.Features) {
                    progressBar.Step();
                    // Connection points without geometry are left out, so TryGetGeometry returns
                    // null for them.
                    if (feature.Shape.IsNullOrEmpty()) {
                        continue;
                    }
                    string connectionPointId = connectionPointElement.GetRowValue<string>(feature, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                    // When several features share an id, only the first one with a shape is kept.
                    if (m_connectionPoints.ContainsKey(connectionPointId)) {
                        continue;
                    }
                    // Simplification is done once here, so lookups return the prepared geometry
                    // without further work.
                    IGeometry geom = CatchmentEngine.SingleConnectionPointGeometryBuilder.SimplifyConnectionPointGeometry(feature.Shape);
                    var scp = new SimplifiedConnectionPoint {Id = connectionPointId, SimplifiedShape = geom};
                    m_connectionPoints[connectionPointId] = scp;
                }
            }
        }

        /// <summary>
        ///     Tries to get the adequate connection point shape. If eligible connection point geometry is not found, <c>null</c> is returned.
        /// </summary>
        /// <param name="inletId">The id for which to try get any geometry.</param>
        /// <returns>The connection point geometry.</returns>
        public IGeometry TryGetGeometry(string inletId) {
            SimplifiedConnectionPoint preprocessedLine;
            // A missing id yields null instead of throwing. The dictionary itself is assigned only
            // in Load, so this call depends on Load having got past its early returns.
            m_connectionPoints.TryGetValue(inletId, out preprocessedLine);
            return preprocessedLine == null ? null : preprocessedLine.SimplifiedShape;
        }

        #region helper structures

        /// <summary>
        ///     Represents the simplified connection point; contains the inlet id and the geometry of its simplified line.
        /// </summary>
        private class SimplifiedConnectionPoint {
            /// <summary>
            ///     Gets or sets the simplified shape, therefore the geometry which is without sinuosities, rootings and twists.
            /// </summary>
            /// <value>
            ///     The simplified shape.
            /// </value>
            public IGeometry SimplifiedShape { get; set; }

            /// <summary>
            ///     Gets or sets the inlet id.
            /// </summary>
            /// <value>
            ///     The inlet id.
            /// </value>
            public string Id { get; set; }
        }
    }

    #endregion
}
