/*
 * Interfaces for how labels look: font and text alignment, and whether the layer's type colors are
 * inherited. They also cover the variants that add a single custom color with an optional
 * background, and those that pick the symbol and color per sewer subtype. Both kinds of variant
 * create the ESRI text symbol and color for each target element.
 */
using System.Drawing;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface ILabelingFormat : IModifiableSetting, IFogClone
  {
    System.Drawing.Font Font { get; set; }
    esriTextHorizontalAlignment HorizontalAlignment { get; set; }
    esriTextVerticalAlignment VerticalAlignment { get; set; }
		bool InheritTypeLabelingColorsFromLayer { get; set; }
  }

  /// <summary>
  /// Colors are resolved per target element unless CustomColor is used.
  /// </summary>
  public interface ISingleColorLabelingFormat: ILabelingFormat, IBackgroundLabelingFormat
  {
    Color CustomColor { get; set; }
    ITextSymbol CreateTextSymbol(IFogElement targetElement);
    Color CreateTextColor(IFogElement targetElement);
  }

  public interface IBackgroundLabelingFormat
  {
    bool ShowBackground { get; set; }
  }

  /// <summary>
  /// Symbol and color are chosen per sewer subtype.
  /// </summary>
  public interface ISewerSystemLabelingFormat : ILabelingFormat
  {
		/// <summary>
		/// The subtype description and the target element are both inputs, so one format can give
		/// different symbols for different subtypes of the same layer.
		/// </summary>
		ITextSymbol CreateTextSymbolForSubtype(ISewerSystemTypeDescription sewerType, IFogElement targetElement);
		Color CreateTextColorForSubtype(ISewerSystemTypeDescription sewerType, IFogElement targetElement);
  }

  /// <summary>
  /// The only format here that has both subtype colors and a background.
  /// </summary>
  public interface ISurfaceSewerSystemLabelingFormat : ISewerSystemLabelingFormat, IBackgroundLabelingFormat
  {
    Color CombinedColor { get; set; }
    Color StormColor { get; set; }
  }
}
