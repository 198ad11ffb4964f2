/*
 * Describes a link from an origin field of one element to a destination field of another element.
 * The names, the filtering settings and the delete action are copied out of a relationship
 * description at construction. The element and field properties are not stored: each read looks
 * the element up by name in the owning context and returns null when no element of that name is
 * found. Clone builds a new instance from the same context and description, so it starts from the
 * description's values.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    internal sealed class FogRelationship : IFogRelationship
    {
        /// <summary>
        /// Kept so that names resolve against the context on each read and so that Clone can
        /// rebuild from it.
        /// </summary>
        private readonly IFogDbContext m_structure;
        private readonly RelationshipDescription m_relationshipDescription;

        public FogRelationship(IFogDbContext structure, RelationshipDescription relationshipDescription)
        {
            m_structure = structure;
            m_relationshipDescription = relationshipDescription;

            OriginElementName = m_relationshipDescription.OriginElement;
            DestinationElementName = m_relationshipDescription.DestinationElement;
            OriginFieldName = m_relationshipDescription.OriginField;
            DestinationFieldName = m_relationshipDescription.DestinationField;
            OriginFilteringFieldName = m_relationshipDescription.OriginFilteringField;
            // When ContainsOnlyOneEntry is true, the value is the first entry itself; otherwise it
            // is the whole OriginFilteringValues collection. For example, one entry of 5 gives 5,
            // while 5 and 7 give the collection, so readers must handle both shapes.
            OriginFilteringValue = m_relationshipDescription.ContainsOnlyOneEntry ? m_relationshipDescription.OriginFilteringValues[0] : (Object)m_relationshipDescription.OriginFilteringValues;
            OnOriginDeletedAction = m_relationshipDescription.OnOriginDeletedAction;
        }

        public IFogRelationship Clone()
        {
            return new FogRelationship(m_structure, m_relationshipDescription);
        }

        public string OriginElementName { get; private set; }
        public string OriginFieldName { get; private set; }
        public string OriginFilteringFieldName { get; private set; }
        public object OriginFilteringValue { get; private set; }
        public string DestinationElementName { get; private set; }
        public string DestinationFieldName { get; private set; }
        /// <summary>
        /// This is the only publicly settable property. A change here affects this instance, and
        /// Clone resets it to the description's action.
        /// </summary>
        public RelationshipSynchronizationStrategy OnOriginDeletedAction { get; set; }

        public IFogDataLayerSet OriginElement { get { return m_structure[OriginElementName]; } }
        public IFogField OriginField
        {
            get
            {
                IFogDataLayerSet element = m_structure[OriginElementName];
                // The element is checked for null, but the field lookup by name relies on the
                // Fields indexer for an unknown field name.
                return element == null ? null : (IFogField)element.Fields[OriginFieldName];
            }
        }
        public IFogField OriginFilteringField
        {
            get
            {
                IFogDataLayerSet element = m_structure[OriginElementName];
                // Reads the filtering field from the origin element, using the same lookup pattern
                // as OriginField.
                return element == null ? null : (IFogField)element.Fields[OriginFilteringFieldName];
            }
        }
        public IFogDataLayerSet DestinationElement { get { return m_structure[DestinationElementName]; } }
        public IFogField DestinationField
        {
            get
            {
                IFogDataLayerSet element = m_structure[DestinationElementName];
                // Resolves the field against the destination element, which is looked up again on
                // every read.
                return element == null ? null : (IFogField)element.Fields[DestinationFieldName];
            }
        }
    }
}
