/*
 * Holds the name, database name and geometry type of a dataset definition, copied from a context's
 * element definition when Initialize runs. Every property is marked XmlIgnore, so XML
 * serialization skips them all. LayerName is never set here; its protected setter leaves it to
 * subclasses.
 */
using System.Xml.Serialization;
using FOG.Interfaces;
using FOG.Project.Structure.Core;

namespace FOG.Project.Structure
{
	public class FogPublicDbSetDefinition : IFogPublicDbSetDefinition
	{
		#region IFogPublicDbSetDefinition Members

		[XmlIgnore]
		public string InternalName { get; private set; }

		[XmlIgnore]
		public string DBName { get; private set; }

		[XmlIgnore]
		public string LayerName { get; protected set; }
		
		[XmlIgnore]
		public GeometryType GeometryType { get; private set; }
		#endregion

		/// <summary>
		/// Virtual so subclasses can extend it; overrides call this first to copy the shared
		/// fields.
		/// </summary>
		public virtual void Initialize(FogDbSetDefinitionContext definitionContext)
		{
			var ielemDefinition = definitionContext.ElementDefinition;
			InternalName = ielemDefinition.InternalName;
			DBName = ielemDefinition.DatabaseName;
			GeometryType = ielemDefinition.GeometryType;
		}
	}
}
