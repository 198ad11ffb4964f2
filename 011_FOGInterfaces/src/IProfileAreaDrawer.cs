/*
 * Draws an area directly with a drawer, and reports whether it can draw that area.
 */
namespace FOG.Interfaces
{
  public interface IProfileAreaDrawer
  {
    void DrawDirect(ISimpleDrawer simpleDrawer);

    bool CanDrawArea();
  }
}
