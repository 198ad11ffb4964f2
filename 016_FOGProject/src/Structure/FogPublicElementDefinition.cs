/*
 * Extends the dataset definition with a layer name and element settings (prefix, class type,
 * group-editing and external flags), all read during Initialize.
 */
using System.Xml.Serialization;
using FOG.Interfaces;
using FOG.Project.Structure.Core;

namespace FOG.Project.Structure
{
	public class FogPublicElementDefinition : FogPublicDbSetDefinition
	{
		public override void Initialize(FogDbSetDefinitionContext definitionContext)
		{
			// Base first, so the shared fields are already set when the element-specific ones are
			// copied.
			base.Initialize(definitionContext);
			LayerName = definitionContext.GetLayerName();
			// The cast throws InvalidCastException if the context's definition is not an
			// ElementDescription.
			var elementDefinition = (ElementDescription)definitionContext.ElementDefinition;
			Prefix = elementDefinition.Prefix;
			IsAllowGroupEditing = elementDefinition.IsAllowGroupEditing;
			ClassType = elementDefinition.ClassType;
			IsExternal = elementDefinition.IsExternal;
		}

		[XmlIgnore]
		public string Prefix { get; protected set; }
        
        [XmlIgnore]
		public ObjectClassType ClassType { get; private set; }

        [XmlIgnore]
        public bool IsAllowGroupEditing { get; private set; }

        /// <summary>
        /// Unlike the other properties, the setter is public, so this value can be changed after
        /// Initialize.
        /// </summary>
        [XmlIgnore]
        public bool IsExternal { get; set; }
	}
}
