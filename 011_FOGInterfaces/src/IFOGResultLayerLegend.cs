using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
  /// <summary>
  /// Legend of a result layer and its classes.
  /// </summary>
  public interface IFOGResultLayerLegend : IFogResultLegendInitialize
  {
		/// <summary>
    /// Количество элементов легенды
    /// </summary>
    int LegendItemsCount { get; }
		/// <summary>
		/// Строит классы с помощью классного рендерера автоматичнски, разделяя доступные
		/// значения на группы с одинаковым интервалом
		/// </summary>
		bool BuildRendererAutomatically { get; set; }
		
		/// <summary>
		/// Строит классы с помощью автоматического цветового распределения 
		/// </summary>
		bool BuildColorRampAutomatically { get; set; }

		/// <summary>
		/// Takes the symbols from the base layer when true.
		/// </summary>
		bool InheritSymbolsFromBaseClass { get; set; }

		/// <summary>
		/// Returns the symbol taken from the given base layer.
		/// </summary>
		ISymbol InheritSymbol(IFeatureLayer baseFeatureLayer);

		/// <summary>
		/// Построить классы заново
		/// </summary>
		void InvalidateLegend();

    /// <summary>
    /// Gives symbols when no other symbol is set.
    /// </summary>
    IDefaultSymbolProvider DefaultSymbolProvider { get; set; }

    /// <summary>
    /// Доступ к легенде слоя по индексу
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    IFogResultLegendItem this[int index] { get; }
  }
}
