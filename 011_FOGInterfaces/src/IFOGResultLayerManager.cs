using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using System.Diagnostics.CodeAnalysis;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
  /// <summary>
  /// Коллекция слоёв результата. Состоит из нескольких слоёв в соответствии с критерием MXD-слоёв.
  /// Dictionary string and IFeatureClass - это ID and IFeatureClass
  /// Interfaces contain standard dictionary and list (like CollectionType<KeyValuePair<string, IFeatureClass>>).
  /// Но сначала методы сделают их неудобными в использовании. Поэтому стандартные возможности были заменены
  /// на расширенные - глубокое копирование, поиск по вхождениям, вычитание, объединение и тп.
  /// </summary>
  public interface IFOGResultLayerManager
  {
    /// <summary>
    /// Adds a layer description; the map layer is made later by CreateLayers.
    /// </summary>
    void Add(IFogResultLayerInfo layerDescription);

    /// <summary>
    /// Get or set name of main Group Layer
    /// </summary>
	  string ResultGroupLayerName { get; set; }

    /// <summary>
    /// The suppression refers to the collection type returned.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
    IFogResultLayerCollection ResultLayers { get; }

    /// <summary>
    /// Проверяет наличие слоёв в коллекции. Если в слои на карте не удаляются, предполагает, 
    /// что их можно перенести в исходный набор. Если слоя на карте нет, добавляет его.
    /// </summary>
    void SynchronizeWithTOC();

    /// <summary>
    /// Заполнить коллекцию слоями, считанными из файла или иным способом, однако только
    /// что созданными.
    /// </summary>
    void CreateLayers();

    /// <summary>
    /// Обновить все слои в карте по данным из коллекции, чтобы они показывали данные
    /// из таблицы
    /// </summary>
    void RefreshMap();

    /// <summary>
    /// Removes the result group layer from the map.
    /// </summary>
    void RemoveResultGroupLayer();

		/// <summary>
		/// Добавление динамичных данных в слои результатов с имеющимися легендой и стилями
		/// </summary>
		/// <param name="dynamicResultLayer"></param>
		void AddDynamicDataToResultLayer(IDynamicResultLayer dynamicResultLayer);
  }
}
