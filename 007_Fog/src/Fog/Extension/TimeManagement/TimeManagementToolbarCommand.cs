/*
 * Command whose button opens the dockable toolbar named by the given ProgID for default projects;
 * it is enabled whenever the base rules allow it and the current project is not HystemExtran.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Unlike the other commands here, the ProgID is written inline instead of through a PROG_ID
    /// constant.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("FOG.Extension.TimeManagement.TimeManagementToolbarCommand")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("25A685AB-1416-4469-ACEF-DF9A5DE96FEA")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class TimeManagementToolbarCommand : FOGMxCommand
    {
        /// <summary>
        /// Контрструктор
        /// </summary>
        public TimeManagementToolbarCommand()
            : base()
        {
            // Marks the button as a dockable toolbar; the ProgID passed on the next call names the
            // toolbar to dock for ptDefault projects.
            this.ButtonType = FogButtonTypes.ftDockableToolbar;
            this.SetDockedToolBarProgIDs(ProjectTypes.ptDefault,
                                           "FOG.Extension.TimeManagement.TimeManagementToolbar");
            this.BitmapName = "FOG.Extension.TimeManagement.res.TimeManagementToolbarCommand.bmp";
            this.ResetCategory();
            this.ResetCaptionMessageTooltip();
            this.m_commandName = "TimeManagement_TimeManagementToolbarCommand";
        }

        /// <summary>
        /// Reset Caption, Message, ToolTip and name of the command according current ApplicationContext
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(
                ProjectTypes.ptDefault,
                Properties.Resources.TIME_MANAGEMENT_TOOLBAR_COMMAND);
        }

        /// <summary>
        /// Could this button be enabled
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // Unlike the run and settings commands, no simulation result is required, so the
            // toolbar can be opened before any result exists.
            return base.IsEnabled() && !this.IsCurrentProjectHystemExtran;
        }
    }
}
