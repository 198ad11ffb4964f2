/*
 * Creates the drawers for the draw, legend, table body and table legend areas, plus the work area
 * layout.
 */
namespace FOG.Interfaces
{
  public interface IProfileDrawersFactory
  {
    IProfileDrawAreaDrawer CreateProfileDrawAreaDrawer();

    IProfileLegendAreaDrawer CreateProfileLegendAreaDrawer();

    IProfileWorkAreaLayout CreateProfileWorkAreaLayout();

    IProfileTableBodyAreaDrawer CreateProfileTableBodyAreaDrawer();

    IProfileTableLegendAreaDrawer CreateProfileTableLegendAreaDrawer();
  }
}
