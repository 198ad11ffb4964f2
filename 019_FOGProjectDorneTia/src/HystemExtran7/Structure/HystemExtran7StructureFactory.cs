using FOG.Project.DorneTia.Structure;
using FOG.Project.Structure;

namespace FOG.Project.HystemExtran7.Structure
{
    /// <summary>
    /// Reads the HystemExtran 7 structure description from the XML embedded beside this class.
    /// </summary>
    public class HystemExtran7StructureFactory : FogHystemExtranStructureFactory
    {
        private const string STRUCTURE_XML_RESOURCE = "FOG.Project.HystemExtran7.Structure.HystemExtran7Structure.xml";

        private static StructureDescription s_structureDescription;

        /// <summary>
        /// The description is read once and shared by every structure of this project type.
        /// </summary>
        public override StructureDescription CreateStuctureDescription()
        {
            if (s_structureDescription == null)
            {
                s_structureDescription = DeserializeStructureDescription(STRUCTURE_XML_RESOURCE,
                                                                         typeof(HystemExtran7StructureFactory).Assembly);
            }
            return s_structureDescription;
        }
    }
}
