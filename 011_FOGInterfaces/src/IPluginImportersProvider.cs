/*
 * Plugin method provider that lists importer types as System.Type values.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IPluginImportersProvider : IPluginMethodProvider
	{
		List<Type> GetImporterTypes();
	}
}
