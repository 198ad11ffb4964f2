/*
 * Reports one group of identifiable layer cases to the plugin host: a localized 2D group listing
 * six flooding element names. Each call to GetIdentifiableLayerCases builds a new list.
 */
using System.Collections.Generic;

using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;


namespace CalveNia.HE7Flooding2D.Objects
{
    /// <summary>
    /// PSS Wizard section to allow the HE7 Wizard to identify what cases provides layers.
    /// </summary>
    class IdentifiableLayerCasesProvider : IIdentifiableLayerCasesProvider
    {
        /// <summary>
        /// Identifies this plugin as the kind that supplies identifiable layer cases.
        /// </summary>
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.IdentifiableLayerCases; }
        }

        public List<KeyValuePair<string, string[]>> GetIdentifiableLayerCases()
        {
            var rv = new List<KeyValuePair<string, string[]>>();

            // The element names are reported in this array's order.
            var twoDElements = new[]
                {
                    Flooding2DStructureConstants.Boundaries.ELEMENT_NAME,
                    Flooding2DStructureConstants.Breaklines.ELEMENT_NAME,
                    Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME,
                    Flooding2DStructureConstants.Inlets.ELEMENT_NAME,
                    Flooding2DStructureConstants.Measures.ELEMENT_NAME,
                    Flooding2DStructureConstants.Buildings.ELEMENT_NAME
                };
                
            // The key is the localized group label shown for 2D; the value is the element names
            // belonging to it.
            var twoDGroup = new KeyValuePair<string, string[]>(Resources.IDENTIFIABLE_GROUP_2D, twoDElements);
            rv.Add(twoDGroup);
            
            return rv;
        }
    }
}
