/*
 * Shows a named dialog and hands associated rows back through a ref parameter; it also saves or
 * deletes value groups, each call returning a bool.
 */
namespace FOG.Interfaces
{
  public interface IParameterDialogManager
  {
    bool ShowDialog(string dialogName, string title, IFogRow associatedValue, ref IFogRowCollection associatedData);

    bool SaveValues(string valueGroupName, params object[] values);

    bool DeleteValues(string valueGroupName, params object[] values);
  }
}
