/*
 * Holds what a connection line visualization works on: the element, which is fixed when the object
 * is built, plus a settable list of Ids and a flag that limits the items to the selected ones.
 */
#region Using Directives

using System.Collections.Generic;
using FOG.Interfaces;

#endregion

namespace FOG.Project.DorneTia.Catchment.Connection
{
    public class HeItemsForConnectionLineVisualization
    {
        public HeItemsForConnectionLineVisualization(IFogElement element)
            : base()
        {
            Element = element;
        }

        public IFogElement Element { get; private set; }

        public bool UseSelectedItemsOnly { get; set; }

        public IEnumerable<string> Ids { get; set; }

    }
}
