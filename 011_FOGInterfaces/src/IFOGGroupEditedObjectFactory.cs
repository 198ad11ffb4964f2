/*
 * Builds group-edited objects from a geodatabase row and its element, with one method for selected
 * rows and one for ordinary rows.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGGroupEditedObjectFactory.
  /// </summary>
  public interface IFogGroupEditedObjectFactory
  {
    IFogGroupEditedObject CreateSelectedObject(IRow row, IFogElement element);

    IFogGroupEditedObject CreateOrdinaryObject(IRow row, IFogElement element);
  }
}
