/*
 * Runoff dataset whose only change from FogRunoffDataset is its default graphic symbol.
 */
using FOG.Interfaces;
using FOG.Project.Site;

namespace FOG.Project.FOG4Epanet
{
    internal class EpanetRunoffDataset : FogRunoffDataset
    {
        public EpanetRunoffDataset(IFogExtension extension)
            : base (extension)
        {
        }

        protected override ESRI.ArcGIS.Display.ISymbol CreateDefaultGraphicSymbol()
        {
            // Solid fill coloured RGB (0, 255, 0), outlined by a solid simple line symbol built
            // from the arguments 1 and 0.
            return Common.GraphicalUtils.CreateSimpleFillSymbol(
                        ESRI.ArcGIS.Display.esriSimpleFillStyle.esriSFSSolid,
                        Common.GraphicalUtils.GetRGBColor(0, 255, 0),
                        Common.GraphicalUtils.CreateSimpleLineSymbol(
                            ESRI.ArcGIS.Display.esriSimpleLineStyle.esriSLSSolid, 1, 0)
                        );
        }
    }

}
