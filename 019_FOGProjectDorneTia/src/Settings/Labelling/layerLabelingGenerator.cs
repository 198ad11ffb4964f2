/*
 * Declares layer labeling generators. A base generator holds an expression, a format and a target
 * element and builds annotations. Two variants bind either to one element or to an element plus a
 * sewer type field.
 */
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface ISingleColorLayerLabelGenerator: ILayerLabelingGenerator
  {
    void InitializeLayerBinding(IFogElement targetElement);
  }

  public interface ILayerLabelingGenerator
  {
    bool CanGenerateLegend { get; }
    void ConstructAnnotations();
    
		void InitializeLabelingSettings(ILabelExpression labelingExpression, ILabelingFormat labelingFormat);
    
		ILabelExpression LabelingExpression { get; }
    ILabelingFormat LabelingFormat { get; }

    IFogElement TargetElement { get; }
  }

  public interface ISewerTypeDependentLayerLabelingGenerator : ILayerLabelingGenerator
  {
    void InitializeLayerBinding(IFogElement targetElement, string typeField);
  }
}
