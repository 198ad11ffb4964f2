/*
 * Plugin method provider that lists parameter sets for a given parent parameter set list.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IParameterSetsProvider : IPluginMethodProvider
	{
		List<IFogParameterSet> GetListFogParameterSets(IFogParameterSets targetParentParametersetList);
	}
}
