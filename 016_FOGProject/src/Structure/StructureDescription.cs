/*
 * Forms the root of a structure definition: a list of element descriptions plus a relationships
 * collection. It serializes to XML as a Structure element containing Elements/Element entries and
 * a Relationships element. The constructor creates both parts, so a new instance can be filled at
 * once. Initialize repeats that setup after loading and then pushes relationships into the
 * elements, while InitializeAsSubstructure stops before the propagation step.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    [Serializable]
    [XmlRoot(ElementName = "Structure", IsNullable = false, Namespace = "http://www.galrovel.no")]
    public class StructureDescription : IDatabaseStructureDefinition
    {
        public StructureDescription()
        {
            InitializeElements();
            InitializeRelationships();
        }

        [XmlArrayItem(typeof(ElementDescription), ElementName = "Element")]
        [XmlArray("Elements")]
        public List<ElementDescription> Elements { get; set; }

        IEnumerable<IDatabaseStructureElementDefinition> IDatabaseStructureDefinition.Elements
        {
            get { return Elements; }
        }

        [XmlElement("Relationships", typeof(RelationshipsCollectionDescription))]
        public RelationshipsCollectionDescription Relationships { get; set; }


        /// <summary>
        /// Elements and relationships are initialized before propagation because the propagator
        /// reads both.
        /// </summary>
        public void Initialize()
        {
            InitializeElements();
            InitializeRelationships();
            PropagetRelationshipsToElements();
        }

        public void InitializeAsSubstructure()
        {
            InitializeElements();
            InitializeRelationships();
        }

        private void InitializeElements()
        {
            // The list can be null after loading when the XML has no Elements element.
            if (Elements == null)
            {
                Elements = new List<ElementDescription>();
            }

            foreach (ElementDescription elementDescription in Elements)
            {
                elementDescription.Initialize();
            }
        }

        private void InitializeRelationships()
        {
            // Likewise, the collection is null when the XML has no Relationships element.
            if (Relationships == null)
            {
                Relationships = new RelationshipsCollectionDescription();
            }

            Relationships.Initialize();
        }

        private void PropagetRelationshipsToElements()
        {
            // Hands the element list and the relationships collection to the propagator, which
            // then copies relationships into the elements.
            RelationshipsPropagatorToElements propagator = new RelationshipsPropagatorToElements()
                                                               {
                                                                   Elements = this.Elements,
                                                                   Relationships = this.Relationships
                                                               };
            propagator.Propagate();
        }
    }
}
