/*
 * Plugs the Epanet batch and single connection point constructors into the shared construction
 * logic and supplies Epanet default construction parameters.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using FOG.Project.FOG4Epanet.Catchment.Construction;
using System.Diagnostics.CodeAnalysis;

namespace FOG.Project.FOG4Epanet.Catchment
{
	internal class EpanetConnectionPointsConstructor : FogConnectionPointsConstructor
	{
		public EpanetConnectionPointsConstructor()
		{
			BatchConstructor = new EpanetBatchConnectionPointConstructor();
			SingleConstructor = new EpanetSingleConnectionPointConstructor();
		}

		public override IFogConnectionPointConstructionParameters CreateDefaultParameters() { return new EpanetConnectionPointConstructionParameters(); }
	}
}
