/*
 * Plugin method provider that returns a list of string keys, each paired with an array of strings.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IIdentifiableLayerCasesProvider : IPluginMethodProvider	
	{
		List<KeyValuePair<string, string[]>> GetIdentifiableLayerCases();
	}
}
