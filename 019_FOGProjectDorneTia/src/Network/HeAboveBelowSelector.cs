/*
 * Restricts map selection of traced manholes to the basin and outlet elements by passing their two
 * element names to the base selector's overload.
 */
using System.Collections.Generic;
using FOG.Project.Network.Selection;

namespace FOG.Project.DorneTia.Network
{
    public class HeAboveBelowSelector : FogAboveBelowSelector
    {
        protected override void SelectManholesInMap(HashSet<string> tracedManholes)
        {
            base.SelectManholesInMap(tracedManholes, new List<string>
                                                         {
                                                             HeStructureConstants.Basins.ELEMENT_NAME,
                                                             HeStructureConstants.Outlets.ELEMENT_NAME
                                                         });
        }
    }
}
