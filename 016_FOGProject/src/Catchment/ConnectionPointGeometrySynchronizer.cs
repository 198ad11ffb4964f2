using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// Represents an action that will synchronize connection points.
    /// </summary>
    public abstract class ConnectionPointGeometrySynchronizer<TParent> : 
        IConnectionPointGeometrySynchronizer where TParent : SimplifiedConnectionPointParent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionPointGeometrySynchronizer{TParent}"/> class.
        /// </summary>
        /// <param name="structure">
        /// The structure with which to create this synchronizer.
        /// </param>
        protected ConnectionPointGeometrySynchronizer(IFogStructure structure)
        {
            if (structure == null)
            {
                throw new ArgumentNullException("structure");
            }

            this.Structure = structure;
        }

        /// <summary>
        /// Gets the structure being used with this synchronizer.
        /// </summary>
        protected IFogStructure Structure { get; private set; }

        /// <summary>
        /// Reads a pour point parents from the given element.
        /// </summary>
        /// <param name="parentFeature">
        /// The parent feature reference to read and obtain a target from.
        /// </param>
        /// <returns>
        /// A representation of the given element as a catchment parent.
        /// </returns>
        protected abstract TParent ReadParent(IFeature parentFeature);

        /// <summary>
        /// Moves the connection points with the given parameters.
        /// </summary>
        /// <param name="parents">
        /// The dependency parents.
        /// </param>
        protected abstract void MoveConnectionPoints(params TParent[] parents);

        ///<summary>
        /// Moves a connection point to the parent geometry.
        ///</summary>
        ///<param name="parentFeature">The parent feature of the connection points to move, typically a catchment.</param>
        public virtual void MoveConnectionPoint(IFeature parentFeature)
        {
            var parent = this.ReadParent(parentFeature);
            this.MoveConnectionPoints(parent);
        }

        /// <summary>
        /// <see cref="IConnectionPointGeometrySynchronizer.CreateBatchOperation"/>
        /// </summary>
        ///<returns>A batch operation.</returns>
        public IBatchConnectionPointGeometrySynchronizer CreateBatchOperation()
        {
            return new BatchUpdatingTask(this);
        }

        private class BatchUpdatingTask : IBatchConnectionPointGeometrySynchronizer
        {
            /// <summary>
            /// The batch is flushed once it holds more than this many parents, which limits how
            /// much is held in memory.
            /// </summary>
            private const int MAX_ITEMS_TO_STORE = 1000;

            private readonly ConnectionPointGeometrySynchronizer<TParent> m_geometrySynchronizer;
            private List<TParent> m_connectionPointParents = new List<TParent>();

            public BatchUpdatingTask(ConnectionPointGeometrySynchronizer<TParent> geometrySynchronizer)
            {
                if (geometrySynchronizer == null)
                    throw new ArgumentNullException("geometrySynchronizer");

                m_geometrySynchronizer = geometrySynchronizer;
            }

            /// <summary>
            /// <see cref="IBatchConnectionPointGeometrySynchronizer.Add"/>
            /// </summary>
            /// <param name="parentFeature">The parent feature.</param>
            public void Add(IFeature parentFeature)
            {
                // The parent is read as soon as it is added, so the feature's state at that moment
                // is what gets applied. A later edit to the same feature is not picked up.
                this.m_connectionPointParents.Add(m_geometrySynchronizer.ReadParent(parentFeature));
                // This check is strictly greater than, so an automatic flush runs when the 1001st
                // parent is added.
                if (this.m_connectionPointParents.Count > MAX_ITEMS_TO_STORE)
                {
                    // The caller must still call Apply at the end. Anything below the threshold
                    // stays pending until then.
                    this.Apply();
                }
            }

            /// <summary>
            /// <see cref="IBatchConnectionPointGeometrySynchronizer.Apply"/>
            /// </summary>
            public void Apply()
            {
                // Calling Apply with nothing pending does nothing.
                if (this.m_connectionPointParents.Count == 0)
                {
                    return;
                }

                this.m_geometrySynchronizer.MoveConnectionPoints(this.m_connectionPointParents.ToArray());
                // The list is cleared only after the move returns. If the move throws, the pending
                // parents stay queued and are sent again on the next Apply.
                this.m_connectionPointParents.Clear();
            }
        }
    }
}
