/*
 * Opens item editors for an element's object id modelessly or as a dialog returning a result,
 * through a filter, or as a pipe's crossing section.
 */
using System.Windows.Forms;
using FOG;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogItemEditor.
  /// </summary>
  public interface IFogItemEditors
  {
    void Show(IWin32Window owner, string elementName, int oid);

    DialogResult ShowDialog(IWin32Window owner, string elementName, int oid);

    void ShowEditor(IWin32Window owner, IFogItemEditorFilter filter);

    void ShowCrossingSection(int pipeObjectId);
  }
}
