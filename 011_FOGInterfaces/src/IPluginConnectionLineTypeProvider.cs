using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Connection line types the plugin adds: source element, target element and the source field
	/// holding the connection.
	/// </summary>
	public interface IPluginConnectionLineTypeProvider : IPluginMethodProvider
	{
		List<Tuple<string, string, string>> GetConnectionLineTypes();
	}
}
