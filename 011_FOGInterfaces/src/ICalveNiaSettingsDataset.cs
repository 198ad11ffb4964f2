using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Набор настроек для продукта. Определяет задачи
  /// </summary>
  public interface ICalveNiaSettingsDataset
  {
    /// <summary>
    /// Задачи
    /// </summary>
    IFOGTasks Tasks { get; }
  }
}
