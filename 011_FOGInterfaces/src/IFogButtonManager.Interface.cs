/*
 * Declares a central register for toolbar commands. Buttons by group and ProgID, controls, tools
 * and hosted .NET controls are added or registered, and their checked and enabled states are then
 * set by ProgID. SetRadioButtonChecked takes a group name with the ProgID.
 * SynchronizeButtonsEnableState applies enabled states in one call, and project changes and
 * culture updates are passed in through it.
 */
using ESRI.ArcGIS.SystemUI;

namespace FOG.Interfaces
{
    public interface IFogButtonManager
    {
        void AddButton(string groupName, string buttonProgId);
        void AddControl(IFogControlled control);
        void AddToolControl(IFogToolControl control);
        void AddButtonForEnabledStateControl(IFOGButton button);
        void AddTool(IFOGTool tool);

        void SetRadioButtonChecked(string groupName, string progId);
        void SetButtonCheckedState(string progId, bool checkedState);

        void CheckToolButton(string progId);
        void UncheckToolButtons();

        void SetToolButtonEnableState(string progId, bool enabled);
        void SetButtonEnableState(string progId, bool enabled);
        void SynchronizeButtonsEnableState();

        void NotifyThatCurrentProjectChanged();

        void RegisterNETControl(string progID, IFOGHostControl ctrl);
        void UnregisterNETControl(string progID, IFOGHostControl ctrl);

        void UpdateCommandCulture();
    }
}
