using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Project.DorneTia.SpecificObjects.ProfileDrawers;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// Represents a factory of longitudinal profile drawer elements from an abstract factory.
  /// </summary>
  public abstract class LayoutProfileDrawerFactory : StandardLongitudinalProfileDrawerFactory
  {

    /// <summary>
    /// Creates a profile legend area drawer.
    /// </summary>
    /// <returns>
    /// The created profile legend area drawer.
    /// </returns>
    public override IProfileLegendAreaDrawer CreateProfileLegendAreaDrawer()
    {
      // Each method returns a new layout drawer on every call; no instance is shared between
      // calls.
      return new LayoutProfileLegendAreaDrawer();
    }

    /// <summary>
    /// Creates a profile work area layout.
    /// </summary>
    /// <returns>
    /// Created profile work area layout
    /// </returns>
    public override IProfileWorkAreaLayout CreateProfileWorkAreaLayout()
    {
      return new LayoutProfileWorkAreaLayout();
    }

    /// <summary>
    /// Creates a profile table body area drawer.
    /// </summary>
    /// <returns>
    /// The created profile table body area drawer
    /// </returns>
    public override IProfileTableBodyAreaDrawer CreateProfileTableBodyAreaDrawer()
    {
      return new LayoutProfileTableBodyAreaDrawer();
    }

    /// <summary>
    /// Creates a profile table legend area drawer.
    /// </summary>
    /// <returns>
    /// The created profile table legend area drawer
    /// </returns>
    public override IProfileTableLegendAreaDrawer CreateProfileTableLegendAreaDrawer()
    {
      return new LayoutProfileTableLegendAreaDrawer();
    }
  }
}
