/*
 * Lets a graph be drawn into a GDI+ rectangle, with optional symbol scaling, and announces changes
 * through GraphChanged.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using System.Drawing;

namespace FOG.Interfaces
{
  /// <summary>
  /// Parameterless delegate used by the GraphChanged event.
  /// </summary>
  public delegate void OnGraphChanged();

  public interface IFOGGraphProvider
  {
    event FOG.Interfaces.OnGraphChanged GraphChanged;
    void DrawToCustomRectangle(System.Drawing.Graphics graphics, 
                               System.Drawing.Rectangle rectangle, 
                               bool scaleSymbols);
  }
}
