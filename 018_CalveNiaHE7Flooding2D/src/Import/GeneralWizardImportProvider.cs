/*
 * Describes the general import wizard entry for the 2D data: a display name taken from the
 * resources and the names of the structure elements the wizard may import into.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Import
{
    internal class GeneralWizardImportProvider:IImportProvider
    {
        #region Implementation of IImportProvider

        public string ImportName
        {
            get { return Resources.IMPORTNAME_2D; }
        }

        #endregion

        #region Implementation of IImportProvider

        /// <summary>
        /// Builds a new list on each call, so callers may change it freely. It holds eight element
        /// names in this order: boundaries, buildings, breaklines, measures, inlets, groundclass
        /// areas, groundclasses and segment class.
        /// </summary>
        public List<string> GetListImportElements()
        {
            List<string> importElements = new List<string>()
            {
                Flooding2DStructureConstants.Boundaries.ELEMENT_NAME,
                Flooding2DStructureConstants.Buildings.ELEMENT_NAME,
                Flooding2DStructureConstants.Breaklines.ELEMENT_NAME,
                Flooding2DStructureConstants.Measures.ELEMENT_NAME,
                Flooding2DStructureConstants.Inlets.ELEMENT_NAME,
                Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME,
                Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME,
                Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME
            };
            return importElements;
        }
        #endregion

        #region Implementation of IPluginMethodProvider

        /// <summary>
        /// The method type is fixed and is not stored in a field.
        /// </summary>
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.GeneralWizardImport; }
        }
        #endregion
    }
}
