namespace FOG.Extension.ProjectManagement
{
    #region INCLUDES

    // FOG Libraries
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Extension.Properties;
    using System.Diagnostics;

    #endregion

    /// <summary>
    /// This class provides information to the Command Manager to be
    /// accessed via ArcMap's customize dialog.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("D62E0516-7ADF-473b-8233-55866994EC3F")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.ProjectManagement.LicenseCommand")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class LicenseCommand : FOGBaseMxCommandItem
    {
        #region MEMBERS
        /// <summary>
        /// Construction
        /// </summary>
        public LicenseCommand()
        {
            // Set Bitmap, Category and Caption, Message and Tool Tip
            BitmapName = "FOG.Extension.ProjectManagement.res.LicenseCommand.bmp";
            // The category is reset before the caption text, and BitmapName is assigned above
            // both, so the base class has everything when it builds the command's appearance.
            ResetCategory();
            ResetCaptionMessageTooltip();

            // Set is enabled properties
            m_commandName = "ProjectManagement_LicenseCommand";
            // AlwaysActive keeps the license dialog reachable even when other commands are turned
            // off.
            AlwaysActive = true;
        }
        /// <summary>
        /// Reset caption, message and tooltip
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.LICENSE_COMMAND);
        }
        /// <summary>
        /// Overrides the ValidateDemoMode
        /// </summary>
        /// <param name="demoMode">Demo mode values</param>
        /// <exception cref="System.ApplicationException">Thrown when demo mode is set to
        /// no data and project or data are present.</exception>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // License Dialog will not require any project data
            if (demoMode == DemoModeUsage.DataAndActions) return;
            // Only DataAndActions skips the base check, because the license dialog needs no
            // project data; every other mode still goes through the base validation.
            base.ValidateDemoMode(demoMode);
        }
        /// <see cref="ICommand.OnClick()"/>
        public sealed override void OnClick()
        {
            // OnClick is sealed so no subclass can drop this catch-all, and no exception can
            // escape into ArcMap.
            try { OnClicked(); }
            // Don't make more complex, we want to catch all exceptions
            catch (System.Exception ex)
            {
                // Failures here are only traced, never shown to the user; dialog errors are
                // already reported inside OnClicked.
                Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Override OnClick to provide command-specific behavior
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // A failure while showing the license dialog is reported to the user as a warning,
                // not rethrown.
                Extension.License.ShowLicenseDialog();
            }
            catch (System.Exception ex)
            {
                // Show the warning message
                Context.ShowWarningMessage(ex.Message);
            }
        }
        /// <summary>
        /// Command check, see class base implementation for more details.
        /// </summary>
        /// <returns>Flag if able to execute, true when can be executed, false otherwise</returns>
        protected override bool IsEnabled()
        {
            // The command is always enabled, so the license can be reached even while the
            // extension itself is disabled.
            return true;
        }
        #endregion
    }
}
