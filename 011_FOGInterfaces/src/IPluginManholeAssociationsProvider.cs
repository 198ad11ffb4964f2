using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Associations of the plugin's groups with the manhole group: group, field and kind of
	/// association.
	/// </summary>
	public interface IPluginManholeAssociationsProvider : IPluginMethodProvider
	{
		IList<Tuple<string, string, fogGroupAssociationType>> GetManholeGroupAssciations();
	}
}
