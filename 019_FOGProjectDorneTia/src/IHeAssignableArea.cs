/*
 * Declares setting geometry from source and target shapes and a connection table row.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IHeAssignableArea
  {
    void SetGeometry(IGeometry sourceGeometry, IGeometry targetGeometry, IFogConnectionTableRow row);
  }
}
