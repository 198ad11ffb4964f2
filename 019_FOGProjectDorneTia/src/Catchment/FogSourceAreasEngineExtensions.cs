/*
 * Gets the connection row dataset from an areas engine, which must be an IFogSourceAreasEngine for
 * the cast to succeed.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment
{
	public static class FogSourceAreasEngineExtensions
	{
		public static IFogConnectionRowDataset GetConnectionRowDataset(this IFogSourceOrConsumerAreasEngine areaEngine)
		{
			return ((IFogSourceAreasEngine) areaEngine).ConnectionRowDataset;
		}
	}
}
