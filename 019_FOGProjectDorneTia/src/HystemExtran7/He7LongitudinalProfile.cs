using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.SpecificObjects.Profile;
using FOG.Project.DorneTia.SpecificObjects.ProfileDrawers;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Reads the manholes, pipes and structures of a HystemExtran 7 network into a longitudinal profile.
    /// </summary>
    public sealed class He7LongitudinalProfileElementsUpdater : HystemExtranLongitudinalProfileElementsUpdater
    {
    }

    /// <summary>
    /// Draws the pipes of a HystemExtran 7 profile with their structures.
    /// </summary>
    public sealed class He7ProfileDrawAreaDrawer : HeCoreProfileDrawAreaDrawer
    {
    }

    /// <summary>
    /// The drawers of a HystemExtran 7 profile in its window.
    /// </summary>
    public sealed class He7ProfileDrawerFactory : StandardLongitudinalProfileDrawerFactory
    {
        public override IProfileDrawAreaDrawer CreateProfileDrawAreaDrawer()
        {
            return new He7ProfileDrawAreaDrawer();
        }
    }

    /// <summary>
    /// The drawers of a HystemExtran 7 profile on a layout.
    /// </summary>
    public sealed class He7LayoutProfileDrawerFactory : LayoutProfileDrawerFactory
    {
        public override IProfileDrawAreaDrawer CreateProfileDrawAreaDrawer()
        {
            return new He7ProfileDrawAreaDrawer();
        }
    }
}
