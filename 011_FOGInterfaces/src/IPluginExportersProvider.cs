/*
 * Plugin method provider that lists exporter types as System.Type values.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
  public interface IPluginExportersProvider: IPluginMethodProvider
  {
    List<Type> GetExporterTypes();
  }
}
