/*
 * Keeps runoff source assignments in the base tracked list and also maintains two lookup indexes,
 * one grouped by InletId and one by SourceId. The base class's add and remove hooks put each item
 * into both indexes and take it out again. When either id is edited, the value-changing hook drops
 * the item from its old key and the value-changed hook files it under the new one, so changing
 * must fire before changed. Connection points are looked up by inlet, and other participants by
 * source id plus element name. A bulk replace swaps out existing assignments that match incoming
 * ones on inlet and source, without recording the old rows as deletions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.PocoParameters;
using FOG.Common.Utilities;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class FogRunoffSourceAssignmentCollection : FogPocoParameterBufferCollectionBase<IFogRunoffSourceAssignment>, IFogRunoffSourceAssignmentCollection
    {
        /// <summary>
        /// Groups assignments by InletId so inlet lookups avoid scanning the whole list; the add,
        /// remove and property hooks below keep it in step with the base list.
        /// </summary>
        private readonly FogNamedHashsets<IFogRunoffSourceAssignment> m_assignmentsByInlet;
        /// <summary>
        /// Keyed by SourceId alone, so assignments from different source element kinds that share
        /// an id land in the same set.
        /// </summary>
        private readonly FogNamedHashsets<IFogRunoffSourceAssignment> m_assignmentsBySource;
        /// <summary>
        /// Resolved once from the lambdas and compared with the property names the base class
        /// passes to the value-change hooks.
        /// </summary>
        private readonly string m_inletIdPropertyName;
        private readonly string m_sourceIdPropertyName;

        public FogRunoffSourceAssignmentCollection()
        {
            m_assignmentsByInlet = new FogNamedHashsets<IFogRunoffSourceAssignment>();
            m_assignmentsBySource = new FogNamedHashsets<IFogRunoffSourceAssignment>();
            m_inletIdPropertyName = PropertyChangeSupportExtensions.GetPropertyName<IFogRunoffSourceAssignment>(item => item.InletId);
            m_sourceIdPropertyName = PropertyChangeSupportExtensions.GetPropertyName<IFogRunoffSourceAssignment>(item => item.SourceId);
        }

        protected override void OnItemAddedToCollection(IFogRunoffSourceAssignment item)
        {
            base.OnItemAddedToCollection(item);

            // Both ids are index keys, so an item lacking either is rejected here.
            if (item.InletId == null) throw new ArgumentException("item.InletId is null", "item");
            if (item.SourceId == null) throw new ArgumentException("item.SourceId is null", "item");

            m_assignmentsByInlet.AddItem(item.InletId, item);
            m_assignmentsBySource.AddItem(item.SourceId, item);
        }

        protected override void OnItemRemovedFromCollection(IFogRunoffSourceAssignment item)
        {
            base.OnItemRemovedFromCollection(item);
            // Each id is checked separately, so an item with a null id is still taken out of the
            // other index.
            if (item.SourceId != null)
                m_assignmentsBySource.RemoveItem(item.SourceId, item);
            if (item.InletId != null)
                m_assignmentsByInlet.RemoveItem(item.InletId, item);
        }

        protected override void OnItemValueChanging(IFogRunoffSourceAssignment item, string propertyName, object previousValue)
        {
            base.OnItemValueChanging(item, propertyName, previousValue);
            // Runs before the property is set, while previousValue still names the set holding the
            // item; OnItemValueChanged adds it under the new id. Example: SourceId going from S1
            // to S2 removes the item from S1 here and adds it under S2 afterwards.
            if (propertyName == m_sourceIdPropertyName)
                m_assignmentsBySource.RemoveItem((string)previousValue, item);
            if (propertyName == m_inletIdPropertyName)
                m_assignmentsByInlet.RemoveItem((string)previousValue, item);
        }

        protected override void OnItemValueChanged(IFogRunoffSourceAssignment item, string propertyName)
        {
            base.OnItemValueChanged(item, propertyName);
            if (propertyName == m_sourceIdPropertyName)
                m_assignmentsBySource.AddItem(item.SourceId, item);
            if (propertyName == m_inletIdPropertyName)
                m_assignmentsByInlet.AddItem(item.InletId, item);
        }

        public override void Clear()
        {
            // The base Clear empties the list through a reset, which its CollectionChanged handler
            // does not route to OnItemRemovedFromCollection, so both indexes are emptied here.
            base.Clear();
            m_assignmentsByInlet.Clear();
            m_assignmentsBySource.Clear();
        }

        public IEnumerable<IFogRunoffSourceAssignment> GetAssignmentsForInletId(string inletId)
        {
            // An unknown id yields an empty sequence instead of reaching the indexer.
            return m_assignmentsByInlet.ContainsName(inletId) ? m_assignmentsByInlet[inletId] : Enumerable.Empty<IFogRunoffSourceAssignment>();
        }

        public IEnumerable<IFogRunoffSourceAssignment> GetAssignmentsForParticipant(string elementName, string id)
        {
            // Connection points are matched on InletId, and any other element name is treated as a
            // source kind. Example: (ConnectionPoints element name, "C3") returns assignments with
            // InletId C3, while ("X", "C3") returns those with SourceId C3 and SourceElementName
            // X.
            return elementName == StructureConstants.ConnectionPoints.ELEMENT_NAME ? GetAssignmentsForInletId(id) : GetAssignmentsForSource(elementName, id);
        }

        public IEnumerable<IFogRunoffSourceAssignment> GetAssignmentsForSource(string elementName, string sourceId)
        {
            // The source index ignores element kind, so the filter separates kinds that share a
            // SourceId.
            return m_assignmentsBySource.ContainsName(sourceId) ? m_assignmentsBySource[sourceId].Where(a=> a.SourceElementName == elementName) : Enumerable.Empty<IFogRunoffSourceAssignment>();
        }

        public IFogRunoffSourceAssignmentCollection Clone()
        {
            // The new collection receives the same assignment objects with their current statuses
            // and subscribes to their change events alongside this one.
            var newInstance = new FogRunoffSourceAssignmentCollection();
            foreach (var assignment in this)
            {
                newInstance.Add(assignment);
            }
            return newInstance;
        }

        public void ReplaceConnectionsWithSameSourceAndTarget(IEnumerable<IFogRunoffSourceAssignment> newConnections)
        {
            // Maps each incoming InletId to keys joining SourceElementName and SourceId, so an
            // existing assignment matches only when inlet, source kind and source id all agree.
            var newAssignmentNames = new FogNamedHashsets<string>();
            Func<IFogRunoffSourceAssignment, string> quasyNameConstructor = assignment => assignment.SourceElementName + "<<__>>" + assignment.SourceId;
            foreach (var newAssignment in newConnections)
            {
                newAssignmentNames.AddItem(newAssignment.InletId, quasyNameConstructor(newAssignment));
            }
            // Materialized with ToList because the Remove calls below change the list being
            // enumerated.
            var actionConnections = this.Where(assignment => newAssignmentNames.ContainsItem(assignment.InletId, quasyNameConstructor(assignment))).ToList();
            foreach (var actionConnection in actionConnections)
            {
                // Setting New before Remove keeps the base removal hook from adding the row to the
                // delete list, so a replaced connection is not recorded as a deletion; the hook
                // then marks it Stale.
                actionConnection.Status = FogRowStatuses.New;
                Remove(actionConnection);
            }
            // Every incoming connection is added, whether or not it replaced an existing one.
            foreach (var newConnection in newConnections)
            {
                Add(newConnection);
            }
        }
    }
}
