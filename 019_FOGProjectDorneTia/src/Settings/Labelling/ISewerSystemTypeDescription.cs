/*
 * Describes a sewer system type together with its integer code.
 */
using FOG.Common;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface ISewerSystemTypeDescription
  {
    ThreeSewerSystemType SewerType { get; }
    int SewerTypeCode { get; }
  }
}
