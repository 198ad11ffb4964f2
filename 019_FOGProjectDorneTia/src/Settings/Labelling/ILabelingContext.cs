/*
 * Declares a cloneable, modifiable labeling setting holding an element name, expression and
 * format.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface ILabelingContext: IModifiableSetting, IFogClone
  {
    string ElementName { get; }
    ILabelExpression Expression { get; set; }
    ILabelingFormat Format { get; set; }
  }
}
