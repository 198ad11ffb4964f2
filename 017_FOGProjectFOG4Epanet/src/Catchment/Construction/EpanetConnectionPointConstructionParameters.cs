/*
 * Epanet subclass adding nothing to the base connection point construction parameters.
 */
using FOG.Project.Catchment.Construction;

namespace FOG.Project.FOG4Epanet.Catchment.Construction
{
	internal class EpanetConnectionPointConstructionParameters : FogConnectionPointConstructionParameters
	{
		
	}
}
