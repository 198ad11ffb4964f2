/*
 * Toolbar that collects the time-stepping, demonstration and settings commands into one bar. The
 * constructor registers each item by ProgID string in display order. BeginGroup calls insert
 * separators, giving four groups: step navigation with the time text box, step management,
 * run/pause/stop of the demonstration, and settings. Caption wraps a resource string through the
 * base class, while Name stays fixed.
 */
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Custom Toolbar for Time Management
    /// </summary>
    [ComVisible(true)]
    [Guid(TimeManagementToolbar.GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(TimeManagementToolbar.PROG_ID)]
    public sealed class TimeManagementToolbar : FogApplicationToolbar
    {
        #region Class Const Members

        public const string PROG_ID = "FOG.Extension.TimeManagement.TimeManagementToolbar";
        /// <summary>
        /// The COM Guid attribute reads this constant, so changing it changes the toolbar's
        /// registered identity.
        /// </summary>
        public const string GUID = "95103F7B-C528-4c8c-8402-2781581C1FAB";
        
        #endregion

        #region Constructor

        public TimeManagementToolbar()
        {            
            // Order of the AddItem calls is the left-to-right order on the bar, with the text box
            // placed between the previous and next buttons.
            AddItem("Fog.HystemExtran.Extension.TimeManagement.FirstTimeStepCommand");
            AddItem("Fog.HystemExtran.Extension.TimeManagement.PreviousTimeStepCommand");
            AddItem("Fog.HystemExtran.Extension.TimeManagement.CurrentTimeTextBox");
            AddItem("Fog.HystemExtran.Extension.TimeManagement.NextTimeStepCommand");
            AddItem("Fog.HystemExtran.Extension.TimeManagement.LastTimeStepCommand");
            // Starts a new group, so the next item is separated from the navigation controls.
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.TimeManagement.TimeStepManagementCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.TimeManagement.RunTimeDemonstrationCommand");
            AddItem("Fog.HystemExtran.Extension.TimeManagement.PauseTimeDemonstrationCommand");
            AddItem("Fog.HystemExtran.Extension.TimeManagement.StopTimeDemonstrationCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.TimeManagement.TimeManagementSettingsCommand");
        }

        #endregion

        #region Public Properties

        public override string Caption
        {
            // Localized title passed through MakeFullToolbarCaption rather than returned directly.
            get { return MakeFullToolbarCaption(Resources.TIME_MANAGEMENT_TOOLBAR); }
        }

        public override string Name
        {
            get
            {
                // Fixed, non-localized identifier, unlike Caption.
                return "TimeManagementToolbar";
            }
        }  
        #endregion
    }
}
