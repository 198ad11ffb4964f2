/*
 * Registers the site layers of a HystemExtran 7 project with the base runoff dataset: four storm
 * layers for buildings, roads, greens and waters, and one separate layer for the point sources.
 * The point sources' element name is also exposed through IHe7RunoffDataset.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia.Structure;
using FogHeInterfaces;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The site layers of a HystemExtran 7 project: the storm areas (buildings, roads, greens,
    /// waters) and the sanitary point sources.
    /// </summary>
    public sealed class He7RunoffDataset : HeCoreRunoffDataset, IHe7RunoffDataset
    {
        public He7RunoffDataset(IFogExtension extension)
            : base(extension)
        {
            AddSiteLayer(new FogStormSiteLayer(He7StructureConstants.Buildings.ELEMENT_NAME, CreateDefaultGraphicSymbol, extension));
            AddSiteLayer(new FogStormSiteLayer(He7StructureConstants.Roads.ELEMENT_NAME, CreateDefaultGraphicSymbol, extension));
            // Only greens set DefaultPerviousLevel, to 1.0; the other layers keep the layer
            // class's default.
            AddSiteLayer(new FogStormSiteLayer(He7StructureConstants.Greens.ELEMENT_NAME, CreateDefaultGraphicSymbol, extension) { DefaultPerviousLevel = 1.0 });
            AddSiteLayer(new FogStormSiteLayer(He7StructureConstants.Waters.ELEMENT_NAME, CreateDefaultGraphicSymbol, extension));
            AddSiteLayer(new FogSeparateSiteLayer(PointSourceElementName, CreateDefaultGraphicSymbol, extension));
        }

        public string PointSourceElementName
        {
            get { return He7StructureConstants.PointSources.ELEMENT_NAME; }
        }
    }
}
