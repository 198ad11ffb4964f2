/*
 * Tells the host that inlets relate to manholes many-to-one through the inlet's manhole connection
 * field, so many inlets may name the same manhole. The list holds one tuple of element, link field
 * and association type.
 */
using System;
using System.Collections.Generic;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D.Objects
{
    public class He7Plugin2DManholeAssociationsProvider: IPluginManholeAssociationsProvider
    {
        public PluginMethodType MethodType
        {
            get
            {
                return PluginMethodType.ManholesManholeAssociations;
            }
        }

        public IList<Tuple<string, string, fogGroupAssociationType>> GetManholeGroupAssciations()
        {
            IList<Tuple<string, string, fogGroupAssociationType>> result = new List<Tuple<string, string, fogGroupAssociationType>>();
            result.Add(new Tuple<string, string, fogGroupAssociationType>(Flooding2DStructureConstants.Inlets.ELEMENT_NAME,Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION,fogGroupAssociationType.ManytoOne));
            return result;
        }
    }
}
