/*
 * Pending element changes that can be accepted or declined, with a list of the changed object ids.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IChangableArray
    {
        bool ContainsChangedElements { get; }
        bool AcceptChanges();
        bool DeclineChanges();
        IList<string> GetChangedObjectIds();
    }
}
