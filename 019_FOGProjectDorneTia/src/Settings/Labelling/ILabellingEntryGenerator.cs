/*
 * Declares a captioned generator of label expressions with activation and an immutable-value flag.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface ILabellingEntryGenerator
  {
    string Caption { get; set; }
    ILabelExpression MakeExpression();
    void Activate();
    void Deactivate();
    bool IsImmutableValue { get; }
  }
}
