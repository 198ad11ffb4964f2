/*
 * Returns nothing, so a scheme's output goes into the legend passed in.
 */
namespace FOG.Interfaces
{
    public interface IFogResultLayerColorScheme
    {
        void PopulateLegend( IFOGResultLayerLegend layerLegend );
	}
}
