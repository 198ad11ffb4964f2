using System.Drawing;

namespace FOG.Interfaces
{
  /// <summary>
  /// Menu item with a title and an image.
  /// </summary>
  public interface IFOGMenuSimpleItem : IFOGMenuItem, IFOGMenuParentItem
  {
    /// <summary>
    /// Заголовок всплывающей подсказки
    /// </summary>
    string Title { get;  }

    /// <summary>
    /// Изображение элемента меню
    /// </summary>
    Bitmap Bitmap { get;  }
  }
}
