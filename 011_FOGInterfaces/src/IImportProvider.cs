/*
 * Plugin method provider that names an import and lists its import elements as strings.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IImportProvider : IPluginMethodProvider
	{
		string ImportName { get; }

		List<string> GetListImportElements();
	}
}
