using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Common.ArcGisSystem
{
    /// <summary>
    /// Construct queries that operate on particular element (such as IFogDataLayerSet).
    /// This way you don't need passing the target element to each call.
    /// </summary>
    public class FoqElementQueryConstructor
    {
        /// <summary>
        /// The element is not checked for null here; a null element fails only when a query method
        /// is called.
        /// </summary>
        public FoqElementQueryConstructor(IFogDataLayerSet element)
        {
            Element = element;
        }

        /// <summary>
        /// Data element for which this constructor works
        /// </summary>
        /// <value>The element.</value>
        public IFogDataLayerSet Element { get; private set; }

        public string IdFieldInList(string internalFieldName, IEnumerable<string> ids)
        {
            return FogQueryConstructor.IdFieldInList(Element, internalFieldName, ids);
        }

        public string FieldEquals(string internalFieldName, string value)
        {
            return FogQueryConstructor.FieldEquals(Element, internalFieldName, value);
        }
    }
}
