using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
  /// <summary>
  /// Заготовка для расширяемых направленных символов линий
  /// </summary>
  public interface IFOGDirectedLineSymbol
  {
  	/// <summary>
  	/// true - чем больше значение направления, тем стрелка указывает вправо
  	/// false - чем больше значение направления, тем стрелка указывает влево
  	/// </summary>
  	bool FromToDirection { get; set; }
  	/// <summary>
  	/// Первичный вид. Некоторые поля этого символа будут переопределены
  	/// ValueOrientedLineSymbol.
  	/// </summary>
  	ILineSymbol BaseSymbol { get; set; }

  	/// <summary>
  	/// Marker drawn at the arrow to show the flow direction.
  	/// </summary>
  	IMarkerSymbol ArrowSymbol { get; set; }
  	/// <summary>
  	/// В пикселах
  	/// </summary>
  	double ArrowSize { get; set; }
  }

  /// <summary>
  /// Рендерер линий с указанием направления течения
  /// </summary>
  public interface IFOGDirectionLineRenderer
  {
  	/// <summary>
  	/// Имя поля направления
  	/// </summary>
  	string DirectionField { get;set;}
  	/// <summary>
  	/// При добавлении полей, можно добавить некоторые из них в рендерер по умолчанию,
  	/// чтобы не отображать пользователю. При построении запроса для GetRows, эти поля
  	/// будут добавлены в выборку автоматически.
  	/// </summary>
  	IFeatureRenderer BaseRenderer { get; set; }
  	/// <summary>
  	/// Поле будет хранить значение стрелки (true - прямое, false - обратное)
  	/// </summary>
  	string InversionField { get; set; }

  	/// <summary>
  	/// Symbol that draws direction arrows on each line.
  	/// </summary>
  	IFOGDirectedLineSymbol DirectedSymbol { get; set; }
  }
}
