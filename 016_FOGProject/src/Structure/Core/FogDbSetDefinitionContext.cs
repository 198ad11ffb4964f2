/*
 * Pairs an element definition with the parser that names its layer; both must be set before
 * GetLayerName is called.
 */
using FOG.Interfaces;

namespace FOG.Project.Structure.Core
{
    public class FogDbSetDefinitionContext
    {
        public IDatabaseStructureElementDefinition ElementDefinition { get; set; }

        public IFogDataLayerDefinitionParser LayerDefinitionParser { get; set; }

        public string GetLayerName()
        {
            return this.LayerDefinitionParser.GetLayerName(this.ElementDefinition);
        }
    }
}
