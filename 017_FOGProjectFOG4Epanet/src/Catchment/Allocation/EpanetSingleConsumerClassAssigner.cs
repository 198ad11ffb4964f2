using System;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
    /// <summary>
    /// An EpanetSingleConsumerClassAssigner allocates the consumers of one consumer class
    /// to demand nodes.
    /// </summary>
    internal sealed class EpanetSingleConsumerClassAssigner
    {
        #region Construction / Destruction
        /// <summary>
        /// All the settings are kept in one shared context, which SnapConsumers hands to the demand
        /// allocator.
        /// </summary>
        public EpanetSingleConsumerClassAssigner()
        {
            Context = new EpanetSingleAssignmentContext();
        }
        #endregion

        #region Properties
        private EpanetSingleAssignmentContext Context { get; set; }

        /// <summary>
        /// Gets or sets the consumer element.
        /// </summary>
        /// <value>The consumer element.</value>
        public IFogElement ConsumerElement
        {
            get { return Context.ConsumerElement; }
            set { Context.ConsumerElement = value; }
        }

        /// <summary>
        /// Gets or sets the pipe element.
        /// </summary>
        /// <value>The pipe element.</value>
        public IFogElement PipeElement
        {
            get { return Context.PipeElement; }
            set { Context.PipeElement = value; }
        }

        /// <summary>
        /// Gets or sets the demand node element.
        /// </summary>
        /// <value>The demand node element.</value>
        public IFogElement DemandNodeElement
        {
            get { return Context.DemandNodeElement; }
            set { Context.DemandNodeElement = value; }
        }

        /// <summary>
        /// Gets or sets the name of the consumer type.
        /// </summary>
        /// <value>The name of the consumer type.</value>
        public string ConsumerTypeName
        {
            get { return Context.ConsumerTypeName; }
            set { Context.ConsumerTypeName = value; }
        }

        /// <summary>
        /// Gets or sets the global settings.
        /// </summary>
        /// <value>The global settings.</value>
        public DirectAllocationParameters GlobalSettings
        {
            get { return Context.GlobalSettings; }
            set { Context.GlobalSettings = value; }
        }

        /// <summary>
        /// Gets or sets the distance spatial reference.
        /// </summary>
        /// <value>The distance spatial reference to compute distances to.</value>
        public ISpatialReference DistanceSpatialReference
        {
            get { return Context.DistanceSpatialReference; }
            set { Context.DistanceSpatialReference = value; }
        }

        /// <summary>
        /// Gets or sets the demand node index query.
        /// </summary>
        /// <value>The demand node index query.</value>
        public FogSpatialIndexQuery DemandNodeIndexQuery
        {
            get { return Context.DemandNodeIndexQuery; }
            set { Context.DemandNodeIndexQuery = value; }
        }

        /// <summary>
        /// Gets or sets the pipe index query.
        /// </summary>
        /// <value>The pipe index query.</value>
        public FogSpatialIndexQuery PipeIndexQuery
        {
            get { return Context.PipeIndexQuery; }
            set { Context.PipeIndexQuery = value; }
        }

        /// <summary>
        /// Gets or sets the collection used to populate the customer table.
        /// </summary>
        /// <value>The customer collection.</value>
        public AllocatedConsumerDataCollection ConsumerForDemandNodeTable { get; set; }

        /// <summary>
        /// Gets or sets the collection of used demand nodes.
        /// </summary>
        /// <value>The demand node collection.</value>
        public AllocatingDemandNodeDataCollection DemandNodeForDemandNodeTable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use selected consumers only.
        /// </summary>
        /// <value><c>true</c> if only selected customers should be considered; otherwise, <c>false</c>.</value>
        public bool UseSelectedCustomersOnly { get; set; }

        /// <summary>
        /// Gets or sets the progress bar.
        /// </summary>
        /// <value>The progress bar.</value>
        public IFogProgressBar ProgressBar { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Assigns a demand node to every consumer.
        /// </summary>
        public void SnapConsumers()
        {
            // conversion ratio
            Context.UnitToMeterRatio = GeometryUtils.GetUnitsToMetersRatio(DistanceSpatialReference);

            // default snapping radius
            Context.DefaultSnappingRadius = Convert.ToDouble(this.ConsumerElement.Fields[EpanetStructureConstants.Consumer.SNAPPING_RADIUS].DefaultValue);

            // context for demand allocator
            EpanetSingleDemandAllocator singleConsumerAssigner = new EpanetSingleDemandAllocator();
            // The allocator uses this same context object, so property changes made after this
            // point still reach it.
            singleConsumerAssigner.Context = Context;

            // criteria
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
            // Without global settings only consumers with allocation method 1, 2 or 3 are
            // processed; with global settings the filter is empty and every consumer is taken.
            if (GlobalSettings == null)
            {
                queryFilter.WhereClause = FOG.Common.ArcGisSystem.FogQueryConstructor.NumericFieldInList(ConsumerElement, EpanetStructureConstants.Consumer.ALLOCATION_METHOD
                    , new int[] { 1, 2, 3 });
            }

            // initialize progress bar
            int consumerCount = UseSelectedCustomersOnly ? CartoUtils.GetSelectedFeatureCount(ConsumerElement.ESRIFeatureLayer) :
                GdbUtils.GetFeatureCount(ConsumerElement.ESRIFeatureClass, queryFilter);
            // The count must use the same filter or selection as the cursor below, so the progress
            // bar ends at the right step.
            ProgressBar.Initialize(ConsumerTypeName, consumerCount);

            // query consumers
            FOGCursor consumerCursor = UseSelectedCustomersOnly ?
                FOGCursor.MakeUpdateCursor(ConsumerElement.ESRIFeatureLayer, queryFilter, CursorOptions.UseOnlySelection) :
                FOGCursor.MakeUpdateCursor(ConsumerElement.ESRIFeatureClass, queryFilter);
            // The cursor is disposed even when an allocation or field-length check throws.
            try
            {
                foreach (IFeature consumerFeature in consumerCursor.Features)
                {
                    // perform snapping
                    singleConsumerAssigner.Assign(consumerFeature);

                    // write results
                    WriteAllocationResults(consumerFeature, singleConsumerAssigner);

                    // write updates
                    consumerCursor.UpdateCurrent();

                    ProgressBar.Step();
                    // Lets the UI keep repainting during long runs; any UI event handled here can
                    // run in the middle of the loop.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            finally
            {
                if (consumerCursor != null)
                {
                    consumerCursor.Dispose();
                }
            }

            // release com
            CommonUtils.ReleaseComObject(queryFilter);
        }

        private void WriteAllocationResults(IFeature consumerFeature, EpanetSingleDemandAllocator singleConsumerAssigner)
        {
            // save link and demand node id's
            string projectedCatchmentId = ConsumerElement.GetRowValue<string>(consumerFeature, ConsumerElement.Fields.FaceIDField.InternalName);
            string previousDemandNodeId = ConsumerElement.GetRowValue<string>(consumerFeature, EpanetStructureConstants.Consumer.DEMAND_NODE_ID);
            string projectedDemandNodeId = singleConsumerAssigner.AllocatedNodeId;
            string projectedPipeId = singleConsumerAssigner.AllocatedPipeId;

            // Consumers without a face id are never registered in the collections, but their pipe
            // and node ids are still written back.
            if (!string.IsNullOrEmpty(projectedCatchmentId))
            {
                // Mark action
                AllocatingConsumerData.ActionType action = AllocatingConsumerData.ActionType.None;
                if (!string.IsNullOrEmpty(previousDemandNodeId))
                {
                    // A consumer that had a node and now gets none is marked Delete; if it gets a
                    // node again it is marked Update.
                    action = string.IsNullOrEmpty(projectedDemandNodeId) ? AllocatingConsumerData.ActionType.Delete : AllocatingConsumerData.ActionType.Update;
                }
                else if (!string.IsNullOrEmpty(projectedDemandNodeId)) // only register new assignments
                {
                    action = AllocatingConsumerData.ActionType.Insert;
                }

                // add entity for consumer table if the entity is not yet present
                if (!ConsumerForDemandNodeTable.ContainsItem(ConsumerTypeName, projectedCatchmentId))
                {
                    // prepare collection item
                    AllocatingConsumerData consumer = new AllocatingConsumerData
                    {
                        ConsumerID = projectedCatchmentId,
                        TypeID = ConsumerTypeName,
                        Action = action
                    };

                    // Delete entries carry no node, pattern or geometry; an entry with action None
                    // still registers a possibly empty node id.
                    if (action != AllocatingConsumerData.ActionType.Delete)
                    {
                        DemandNodeForDemandNodeTable.RegisterUsedDemandNode(projectedDemandNodeId);
                        consumer.DemandNodeID = projectedDemandNodeId;

                        consumer.PatternID = ConsumerElement.GetRowValue<string>(consumerFeature,
                                                                            EpanetStructureConstants.Consumer.PATTERN_ID);
                        consumer.Geometry = consumerFeature.ShapeCopy;
                    }

                    // insert entity in consumer collection
                    ConsumerForDemandNodeTable.Add(consumer);
                }
            }

            // Exceptions
            if (!string.IsNullOrEmpty(projectedPipeId) &&
                ConsumerElement.Fields.FindESRIField(EpanetStructureConstants.Consumer.PIPE_ID).Length < projectedPipeId.Length)
            {
                // The check runs before any value is written, so an id too long for the field
                // stops the whole run instead of being cut short.
                throw new System.InvalidOperationException(String.Format(Resources.STRING_FIELD_IS_SHORTER_THAN_VALUE_TEMPLATE, ConsumerElement.Fields.FindESRIField(EpanetStructureConstants.Consumer.PIPE_ID).AliasName, projectedPipeId));
            }

            if (!string.IsNullOrEmpty(projectedDemandNodeId) &&
                ConsumerElement.Fields.FindESRIField(EpanetStructureConstants.Consumer.DEMAND_NODE_ID).Length < projectedDemandNodeId.Length)
            {
                throw new System.InvalidOperationException(String.Format(Resources.STRING_FIELD_IS_SHORTER_THAN_VALUE_TEMPLATE, ConsumerElement.Fields.FindESRIField(EpanetStructureConstants.Consumer.DEMAND_NODE_ID).AliasName, projectedDemandNodeId));
            }

            // write back results
            ConsumerElement.SetRowValue(consumerFeature, EpanetStructureConstants.Consumer.PIPE_ID, string.IsNullOrEmpty(projectedPipeId) ? null : projectedPipeId);
            // Empty ids are stored as null so that unassigned consumers stay null in the table.
            ConsumerElement.SetRowValue(consumerFeature, EpanetStructureConstants.Consumer.DEMAND_NODE_ID, string.IsNullOrEmpty(projectedDemandNodeId) ? null : projectedDemandNodeId);
        }
        #endregion
    }
}
