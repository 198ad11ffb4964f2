#region Using

using System;
using System.Collections.Generic;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.Catchment;

#endregion

namespace FOG.Project.DorneTia.DataTransfer.Importers
{
    /// <summary>
    /// Holds the existing connection points of a structure and creates new ones for imported pipes.
    /// </summary>
    public class HeConnectionPointsDataset : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="structure">The structure holding the connection points.</param>
        public HeConnectionPointsDataset(IFogStructure structure)
        {
            Structure = structure;
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~HeConnectionPointsDataset()
        {
            // The finalizer only disposes the insert cursor; the cache of IDs is left to the
            // garbage collector.
            Dispose(false);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The structure to read/write connection points.
        /// </summary>
        private IFogStructure Structure { get; set; }

        /// <summary>
        /// The insert cursor for new connection points, created on first use.
        /// </summary>
        public FOGCursor ConnectionPointFeatureCursor
        {
            get
            {
                // The insert cursor is opened only when the first point is written, so a run that
                // adds nothing never opens one.
                if (m_connectionPointFeatureCursor == null)
                {
                    var element = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                    m_connectionPointFeatureCursor = FOGCursor.MakeInsertCursor(element.ESRIFeatureClass, true);
                }

                return m_connectionPointFeatureCursor;
            }
        }

        /// <summary>
        /// IDs of the connection points, loaded on first use.
        /// </summary>
        public HashSet<string> ConnectionPoints
        {
            get
            {
                // Loaded lazily; a null set means not loaded yet, not empty.
                if (m_connectionPoints == null)
                    CacheConnectionPoints();

                return m_connectionPoints;
            }
        }

        /// <summary>
        /// The rows of the connection table, read on first use. Importers change and add rows
        /// here and write them back through the connection row dataset.
        /// </summary>
        public HeConnectionTableRowCollection Connections
        {
            get
            {
                if (m_connections == null)
                    m_connections = (HeConnectionTableRowCollection)Structure.Catchment.GetConnectionRowDataset().GetConnectionTableRows(null);

                return m_connections;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Drops the connection rows read, so the next use of Connections reads the table again.
        /// </summary>
        public void ResetConnections()
        {
            m_connections = null;
        }

        /// <summary>
        /// Loads the IDs of all existing connection points.
        /// </summary>
        public void CacheConnectionPoints()
        {
            // Each call rebuilds the set from the table, so IDs added in memory but not yet in the
            // table are lost.
            m_connectionPoints = new HashSet<string>();
            var element = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, true))
            {
                var idIndex = element.Fields.IDField.ESRIIndex;

                foreach (IRow row in cursor.Rows)
                {
                    var id = (string)GdbUtils.GetRowValue(row, idIndex);

                    // Empty IDs are skipped, and duplicate IDs are kept only once.
                    if (!string.IsNullOrEmpty(id) && !m_connectionPoints.Contains(id))
                        m_connectionPoints.Add(id);
                }
            }
        }

        /// <summary>
        /// Creates a connection point buffer for the specified pipe.
        /// </summary>
        /// <param name="pipe">The pipe to create a connection point for.</param>
        /// <returns>Filled feature buffer.</returns>
        public IFeatureBuffer CreateConnectionPointBuffer(ImportPipeInfo pipe)
        {
            var connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            var pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var idIndex = connectionPointElement.Fields.IDField.ESRIIndex;

            // The line runs from the pipe's start to its end in the pipe class's spatial reference
            // and is then projected into the connection point class.
            var polyline = GeometryUtils.CreatePolyline(
                new IPoint[]
                    {
                        GeometryUtils.CreatePoint(pipe.StartX, pipe.StartY, pipeElement.ESRISpatialReference),
                        GeometryUtils.CreatePoint(pipe.EndX, pipe.EndY, pipeElement.ESRISpatialReference)
                    });

            var buffer = GdbUtils.CreateFeatureBuffer(connectionPointElement.ESRIFeatureClass);
            buffer.Shape = GeometryUtils.Project<IPolyline>(polyline, connectionPointElement.ESRISpatialReference);
            GdbUtils.SetRowValue(buffer, idIndex, pipe.ID);
            // The connection point type copies the pipe's sewer type, so a plain ImportPipeInfo
            // here would fail the cast.
            connectionPointElement.SetRowValue(
                buffer,
                HeStructureConstants.ConnectionPoints.TYPE,
                (short)((HeImportPipeInfo)pipe).Type);

            return buffer;
        }

        /// <summary>
        /// Creates a connection point for the pipe unless it already exists.
        /// </summary>
        /// <param name="pipe">The pipe to create a connection point for.</param>
        public void CreateConnectionPoint(ImportPipeInfo pipe)
        {
            // A connection point is keyed by the pipe ID, so each pipe gets at most one.
            if (ConnectionPoints.Contains(pipe.ID)) return;

            var buffer = CreateConnectionPointBuffer(pipe);
            ConnectionPointFeatureCursor.InsertFeature(buffer);
            // The ID is recorded right after the insert, so a repeated pipe within the same run is
            // skipped.
            ConnectionPoints.Add(pipe.ID);
            CommonUtils.ReleaseComObject(buffer);
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> if called from <see cref="Dispose()"/>.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
                GC.SuppressFinalize(this);

            // Only the insert cursor needs disposing; calling Dispose twice is harmless because
            // the field is cleared.
            if (m_connectionPointFeatureCursor != null)
            {
                m_connectionPointFeatureCursor.Dispose();
                m_connectionPointFeatureCursor = null;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// IDs of the connection points.
        /// </summary>
        protected HashSet<string> m_connectionPoints;

        /// <summary>
        /// Insert cursor for connection points.
        /// </summary>
        private FOGCursor m_connectionPointFeatureCursor;

        /// <summary>
        /// Rows of the connection table, null until read.
        /// </summary>
        private HeConnectionTableRowCollection m_connections;
        #endregion
    }
}
