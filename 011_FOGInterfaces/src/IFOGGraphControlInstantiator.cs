/*
 * Creates a collection of time-series viewer windows for an ArcGIS application.
 */
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
	public interface IFOGGraphControlInstantiator
	{
		IFOGTimeSeriesViewerWindowCollection CreateTimeSeriesWindowCollection(IApplication application);
	}
}
