/*
 * Receives callbacks from a map selection tool: start, finish with the selected geometry, break,
 * and deactivation.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Editor;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  public interface IFOGMapSelectionTool
  {
    void OnDeactiveTool();
    void OnStartSelect();
    void OnStopSelect(IGeometry selection);
    void OnBreakSelect();
  }
}
