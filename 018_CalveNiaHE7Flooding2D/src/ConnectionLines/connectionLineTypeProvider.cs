/*
 * Registers one connection line type with the host, running from the inlet element to the manhole
 * element, with the inlet's manhole connection field holding the link. Each tuple is source
 * element, target element, link field; ManholeToInletAssigner fills that same field.
 */
using System;
using System.Collections.Generic;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D.ConnectionLines
{
    class ConnectionLineTypeProvider : IPluginConnectionLineTypeProvider
    {
        public ConnectionLineTypeProvider()
        {
            MethodType = PluginMethodType.ConnectionLineTypes;
        }

        public PluginMethodType MethodType { get; private set; }

        public List<Tuple<string, string, string>> GetConnectionLineTypes()
        {
            var result = new List<Tuple<string, string, string>>();
            var inletToManhole = new Tuple<string, string, string>(Flooding2DStructureConstants.Inlets.ELEMENT_NAME,
                                               StructureConstants.Manholes.ELEMENT_NAME,
                                               Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION);
            result.Add(inletToManhole);
            return result;
        }
    }
}
