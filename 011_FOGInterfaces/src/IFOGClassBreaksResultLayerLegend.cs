/*
 * Sets the class-break count and a write-only table histogram for a legend.
 */
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
	public interface IFOGClassBreaksResultLayerLegend
	{
		int ClassBreaksAmount { get; set; }
		ITableHistogram Hystogram { set; }
	}
}
