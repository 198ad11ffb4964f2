/*
 * Selection filter that accepts every element and every id: initialization does nothing, and no id
 * counts as invalid.
 */
using FOG.Interfaces;

namespace FOG.Project.Network.Selection
{
    public class AllowAllElementSelectionFilter : IFogElementSelectionFilter
    {
        public void InitializeForElement(IFogElement element) {}

        public bool IsInvalidId(string id)
        {
            return false;
        }
    }
}
