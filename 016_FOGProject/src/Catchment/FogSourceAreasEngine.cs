using System;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// Base for source engines that delegate relationship cleanup to ConnectionStrategy, which a
    /// derived class must assign before any delete runs.
    /// </summary>
    public abstract class FogSourceAreasEngine : FogSourceOrConsumerAreasEngine, IFogSourceAreasEngine
    {
        protected FogSourceAreasEngine(ICalveNia project, string[] catchmentElementNames)
            : base(project, catchmentElementNames)
        {
        }

        /// <summary>
        /// Gets ConnectionStrategy.
        /// </summary>
        public IFogSourceConnectionStrategy ConnectionStrategy { get; protected set; }

        public IFogConnectionRowDataset ConnectionRowDataset
        {
            get { return ConnectionStrategy.ConnectionRowDataset; }
        }

        protected override void DeleteConnectionPointConnectionsIfAny(IFOGGroupObjectNamesList names)
        {
            // Called from DeleteConnectionPoints after the point features are removed;
            // ConnectionStrategy must not be null.
            ConnectionStrategy.DeleteConnectionPointConnectionsIfAny(names);
        }

        /// <summary>
        /// Delete the related FogRelationships, of the deleted Catchments.
        /// </summary>
        /// <param name="deletedNames">
        /// The deleted Names. Before this operation is performed the names should have been completed.
        /// </param>
        public sealed override void OnAfterCatchmentsDeleted(IFOGGroupObjectNamesList deletedNames)
        {
            try
            {
                // Sealed so that every source engine clears its relationships through the
                // strategy; failures are wrapped in FogCatchmentException.
                ConnectionStrategy.OnSourcesDeleted(deletedNames);
            }
            catch (Exception e)
            {
                throw new FogCatchmentException(Resources.ERROR_DELETING_AFTER_CATCHMENTS, e);
            }
        }

        /// <summary>
        /// On the connection points delete
        /// 
        /// Deletes the related ConnectionPointConnectionTableRowCollection.
        /// </summary>
        /// <param name="deletedNames">
        /// The deleted Names.
        /// </param>
        public override void OnAfterConnectionPointsDeleted(IFOGGroupObjectNamesList deletedNames)
        {
            // An empty list returns early so that the strategy is never called with nothing to
            // delete.
            if (deletedNames == null || deletedNames.Count == 0)
            {
                return;
            }
            try
            {
                ConnectionStrategy.DeleteConnectionPointConnectionsIfAny(deletedNames);
            }
            catch (FogCatchmentException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FogCatchmentException(Resources.ERROR_DELETING_AFTER_CONNECTION_POINTS, e);
            }
        }


        #region Properties

        /// <summary>
        /// Gets Custom Manual Assignment 
        /// </summary>
        public IFogManualAssignmentGui CustomManualAssignment { get; protected set; }
        #endregion
    }
}
