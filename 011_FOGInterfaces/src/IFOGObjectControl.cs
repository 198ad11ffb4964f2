/*
 * Drives the form an object shows: binding a property with its structure, lookup binding to a
 * table element, select controls checked or unchecked from outside, context menus, values read by
 * property and set by control name, an AfterInit step and a help code.
 */
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGObjectControl.
  /// </summary>
  public interface IFogObjectControl
  {
    void InitializePropertyControl(IObjectProperty property, IFogStructure structure);

    bool FocusIntoView(bool originOnly);

    void SetLookupBindingToControl(string controlName, IFogElement tableElement, string lookupFieldName, string idFieldName);
    
    void UncheckAllSelectControlsExternally();

    void CheckSelectControlExternallyWithDeactivationOfOthers(string groupName, string controlName);

    void AssignContextMenuToControl(string controlName, ContextMenu contextMenu);

    void CheckSelectControlExternally(string groupName, string controlName);    

    void AfterInit();

    object GetValue(string propertyName);

    void SetValueExternally(string controlName, object controlValue);

    FogHelpCodes ControlHelpCode { get; }
  }
}
