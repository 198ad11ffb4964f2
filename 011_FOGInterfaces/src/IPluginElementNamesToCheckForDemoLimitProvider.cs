using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Names of the plugin's elements whose row counts the demo limit checks.
	/// </summary>
	public interface IPluginElementNamesToCheckForDemoLimitProvider : IPluginMethodProvider
	{
		IList<string> GetElementsToCheck();
	}
}
