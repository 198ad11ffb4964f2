/*
 * Supplies longitudinal-profile drawer factories: the standard factory with its table body drawer
 * replaced by ProfileTableBodyAreaDrawerWithManholeAlignment, and a layout variant that adds
 * nothing.
 */
using FOG.GraphControls.Drawers;

namespace FOG.Project.FOG4Epanet
{
    internal class ProfileDrawerFactory : StandardLongitudinalProfileDrawerFactory
    {
        public override Interfaces.IProfileTableBodyAreaDrawer CreateProfileTableBodyAreaDrawer()
        {
            return new ProfileTableBodyAreaDrawerWithManholeAlignment();
        }
    }

    internal sealed class LayoutProfileDrawerFactory : ProfileDrawerFactory
    {
    }
}
