/*
 * Adds a field name to a labelling entry generator.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface IPresetFieldEntryGenerator : ILabellingEntryGenerator
  {
    string FieldName { get; set; }
  }
}
