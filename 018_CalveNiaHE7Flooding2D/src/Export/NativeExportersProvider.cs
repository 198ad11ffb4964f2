/*
 * Supplies the exporter types this plugin offers for the native method. The list holds
 * He7Simulation2DExporter, is built on the first request and is cached for later calls, and each
 * type in it is checked against IHe7NativeSectionExporter before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.ExportImport;

namespace CalveNia.HE7Flooding2D.Export
{
    internal class NativeExportersProvider : IPluginExportersProvider
    {
        public NativeExportersProvider()
        {
            MethodType = PluginMethodType.Native;
        }

        #region Implementation of IPluginMethodProvider

        public PluginMethodType MethodType { get; private set; }
        #endregion

        private List<Type> ExporterTypes { get; set; }

        #region Implementation of IPluginExportersProvider

        public List<Type> GetExporterTypes()
        {
            // The list is built only once per provider, so every later call returns the same List
            // instance, and a change one caller makes to it is seen by the next caller.
            if (ExporterTypes == null)
            {

                ExporterTypes = InitializeExporterTypes();
            }
            return ExporterTypes;
        }

        private List<Type> InitializeExporterTypes()
        {
            List<Type> fogExporterTypes = new List<Type>
            {
                typeof(He7Simulation2DExporter)
            };
            if (fogExporterTypes.Any(t => !typeof(IHe7NativeSectionExporter).IsAssignableFrom(t)))
            {
                throw new InvalidOperationException(
                    "Attempt of using export not being derived from IHe7NativeSectionExporter");
            }
            return fogExporterTypes;
        }
        #endregion
    }
}
