/*
 * Adds a Windows Forms control to a labelling entry generator.
 */
using System.Windows.Forms;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface IControlBasedEntryGenerator : ILabellingEntryGenerator
  {
    Control Control { get; set; }
  }
}
