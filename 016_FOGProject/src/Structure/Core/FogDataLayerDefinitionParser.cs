/*
 * Resolves the display name of a data layer from its definition. The LayerName of an
 * ElementDescription is looked up as a key in the common resources, and the raw name is used when
 * no resource matches. Any other definition type, or a missing LayerName, gives null.
 */
using FOG.Interfaces;
using System.Resources;
using FOG.Common.Properties;
using FOG.Common;
using System.Xml.Serialization;

namespace FOG.Project.Structure.Core
{
    public class FogDataLayerDefinitionParser : IFogDataLayerDefinitionParser
    {
        public FogDataLayerDefinitionParser()
        {
            this.ResourceManager = Common.Properties.Resources.ResourceManager;
        }

        #region Implementation of IFogDataLayerDefinitionParser
        /// <summary>
        /// XmlIgnore keeps the resource manager out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public ResourceManager ResourceManager { get; protected set; }

        public string GetLayerName(IDatabaseStructureElementDefinition elementDefinition)
        {
            var elementDescription = elementDefinition as ElementDescription;
            if (elementDescription == null || elementDescription.LayerName == null)
            {
                return null;
            }

            return this.ResourceManager.GetString(elementDescription.LayerName) ?? elementDescription.LayerName;
        }
        #endregion
    }
}
