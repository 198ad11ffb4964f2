using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
  /// <summary>
  /// Иерархический список команд и эелементов для отображения в контекстном или обыкновенном меню.
  /// Учитывает ситуацию, когда команда является undo/redo.
  /// </summary>
  public interface IFOGMenu : IFOGMenuParentItem
  {
    /// <summary>
    /// Запускает выполнение команде
    /// </summary>
    /// <param name="item"></param>
    void Execute(IFOGMenuItem item);

    /// <summary>
    /// Активна ли команда
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool Enabled(IFOGMenuItem item);

    /// <summary>
    /// Для чекбоксов возвращает, была ли нажата кнопка
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool Checked(IFOGMenuItem item);

    /// <summary>
    /// Для динамических меню возвращает, стоит ли вносить элемент в список
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool Visible(IFOGMenuItem item);

  }
}
