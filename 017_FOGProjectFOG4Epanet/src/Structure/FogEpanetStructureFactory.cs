/*
 * Provides the EPANET structure description. It is deserialized from an XML resource embedded in
 * this assembly on the first request and then cached in a static field that all factory instances
 * share.
 */
using System.Reflection;
using FOG.Common;
using FOG.Project.Structure;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Structure
{
	public class FogEpanetStructureFactory : FogStructureFactory
	{
		private static string m_structureXmlPath = "FOG.Project.FOG4Epanet.Structure.EpanetStructure.xml";
		private static StructureDescription m_structureDescription;
		

		public override StructureDescription CreateStuctureDescription()
		{
			// Only the first call deserializes; every later call returns the same cached object.
			if(m_structureDescription == null)
			{
			 m_structureDescription = DeserializeStructureDescription(m_structureXmlPath,
			 															typeof(FogEpanetStructureFactory).Assembly);
			}
			return m_structureDescription;
		}
	}
}
