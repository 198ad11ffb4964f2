using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using System.Xml.Serialization;

namespace FOG.Interfaces
{
  /// <summary>
  /// Содержимое продольного профиля: колодцы и трубы
  /// </summary>
  public interface IFOGLongitudinalSectionContent
  {
    /// <summary>
    /// Список идентификаторов колодцев
    /// </summary>
    IList<string> Manholes { get; set; }
    /// <summary>
    /// Список идентификаторов труб
    /// </summary>
    IList<string> Pipes { get; set; }
  }

  /// <summary>
  /// Инструмент для работы с продольными профилями
  /// </summary>
  public interface IFOGLongitudinalSectionCollection : ICollection<IFOGLongitudinalSection>
  {
    /// <summary>
    /// Добавляет новый профиль сети в коллекцию
    /// </summary>
    /// <returns>Вновь созданный профиль</returns>
    IFOGLongitudinalSection Add();

    /// <summary>
    /// Добавляет новый профиль сети в коллекцию
    /// </summary>
    /// <param name="sectionContent"></param>
    /// <returns>Вновь созданный профиль</returns>
    IFOGLongitudinalSection Add(IFOGLongitudinalSectionContent sectionContent);

    /// <summary>
    /// Поиск по идентификатору
    /// </summary>
    /// <param name="id">Идентификатор</param>
    /// <returns>Найденный профиль</returns>
    IFOGLongitudinalSection this[string id] { get; set; }

    /// <summary>
    /// Сохранить список профилей сети
    /// </summary>
    /// <returns></returns>
    bool Save();

    /// <summary>
    /// Загрузить список профилей сети
    /// </summary>
    void Load();

    /// <summary>
    /// Dockable window that holds the profile editor.
    /// </summary>
    ESRI.ArcGIS.Framework.IDockableWindow EditorDockableWindow { get; }
  }

  /// <summary>
  /// Интерфейс взаимодействия с объектом профиля сети
  /// </summary>
  public interface IFOGLongitudinalSection
  {
    /// <summary>
    /// Истина, если профиль был добавлен после открытия редактора
    /// </summary>
    bool IsAdded { get; set; }

    /// <summary>
    /// Истина, если профиль был изменён после открытия редактора
    /// </summary>
    bool IsUpdated { get; set; }

    /// <summary>
    /// Истина, если профиль был помечен на удаление
    /// </summary>
    bool IsDeleted { get; set; }

    /// <summary>
    /// Возвращает истину, если профиль был модифицирован
    /// </summary>
    bool IsModified { get; }

    /// <summary>
    /// Key used by the collection indexer.
    /// </summary>
    string ID { get; }

    /// <summary>
    /// OID объекта, существующего до запуска редактора
    /// </summary>
    int OID { get; set; }

    /// <summary>
    /// Имя профиля. Определяет заголовок окна графика
    /// </summary>
    string Name { get; set; }
    /// <summary>
    /// Начальное значение по оси абсцисс
    /// </summary>
    double Start { get; set; }
    /// <summary>
    /// Идентификатор секции, чей профиль используется для отображения фона
    /// </summary>
    string BackgroundSectionID { get; set; }
    /// <summary>
    /// Background profile placement: horizontal shift and vertical base.
    /// </summary>
    double BackgroundStart { get; set; }
    double BackgroundBase { get; set; }
    /// <summary>
    /// Содержимое профиля в строковом виде
    /// </summary>
    string Content { get; set; }
    /// <summary>
    /// Draws a horizontal line at ReferenceHeight when true.
    /// </summary>
    bool ShowReferenceHeight { get; set; }
    double ReferenceHeight { get; set; }

    /// <summary>
    /// Содержимое профиля: колодцы и трубы
    /// </summary>
    IFOGLongitudinalSectionContent SectionContent { get; set; }
  }
}
