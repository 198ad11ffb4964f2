using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Because fog handles data by element names but uses a common feature dataset "fog" the names itself are not
    /// unique. Only if the element names starts with a special prefix the elements are distinguishable. This interface
    /// provides all names of elements within a namepsace related with the given element
    /// </summary>
    public interface IFogSharedNamespaceElements
    {
        /// <summary>
        /// Every element name sharing the given element's prefix; name alone is not unique.
        /// </summary>
        IEnumerable<string> GetSharedNamespaceGroup(IFogElement element);
    }
}
