/*
 * Supplies the importer types for the native method: a list holding He7Simulation2DImporter, built
 * on the first call to GetImporterTypes and then cached. Every type in it must implement
 * IHe7NativeSectionImporter, otherwise building the list throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.ExportImport;

namespace CalveNia.HE7Flooding2D.Import
{
    internal class NativeImportersProvider : IPluginImportersProvider
    {
        public NativeImportersProvider()
        {
            MethodType = PluginMethodType.Native;
        }

        #region Implementation of IPluginMethodProvider

        public PluginMethodType MethodType { get; private set; }
        #endregion

        private List<Type> ImporterTypes { get; set; }

        #region Implementation of IPluginImportersProvider

        public List<Type> GetImporterTypes()
        {
            // The list is built only once per provider. Later calls return the same List instance,
            // so changes made by one caller reach the next.
            if (ImporterTypes == null)
            {
                ImporterTypes = InitializeExporterTypes();
            }
            return ImporterTypes;
        }

        private List<Type> InitializeExporterTypes()
        {
            List<Type> fogExporterTypes = new List<Type>
            {
                typeof(He7Simulation2DImporter)
            };
            if (fogExporterTypes.Any(t => !typeof(IHe7NativeSectionImporter).IsAssignableFrom(t)))
            {
                throw new InvalidOperationException(
                    "Attempt of using export not being derived from IHe7NativeSectionImporter");
            }
            return fogExporterTypes;
        }
        #endregion
    }
}
