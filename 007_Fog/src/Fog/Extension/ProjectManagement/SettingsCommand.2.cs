namespace FOG.Extension.ProjectManagement
{
    #region INCLUDES

    // FOG Libraries
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Extension.Properties;
    using FOG.Project;

    #endregion

    /// <summary>
    /// This class provides information to the Command Manager to be
    /// accessed via ArcMap's customize dialog.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("60733FC8-F684-44a9-9729-1D8087C5FFB7")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.ProjectManagement.SettingsCommand")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class SettingsCommand : FOGMxCommand
    {
        #region MEMBERS
        /// <summary>
        /// Construction
        /// </summary>
        public SettingsCommand()
        {
            // Set Bitmap, Category and Caption, Message and Tool Tip
            BitmapName = "FOG.Extension.ProjectManagement.res.SettingsCommand.bmp";
            // The category is reset before the caption text, and BitmapName is set first, so the
            // base class has everything it needs.
            ResetCategory();
            ResetCaptionMessageTooltip();

            // Set is enabled properties
            m_commandName = "ProjectManagement_SettingsCommand";
        }
        /// <summary>
        /// Reset caption, message and tooltip
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.SETTINGS_COMMAND_CAPTION);
        }
        /// <summary>
        /// Override OnClick to provide command-specific behavior
        /// </summary>
        protected override void OnClicked()
        {
            // Runs only when IsEnabled returned true, so Extension and Options are not null at
            // this point.
            Extension.Options.ShowGeneralDialogAsModal();
        }
        /// <summary>
        /// Command check, see class base implementation for more details.
        /// </summary>
        protected override bool IsEnabled()
        {
            // The checks run left to right and stop at the first null, so ConfigurationManager is
            // read only when Extension exists. The command stays disabled until a current user is
            // known and Options exists.
            return Extension != null &&
                Extension.ConfigurationManager.CurrentUser != null &&
                Extension.Options != null;
        }
        #endregion
    }
}
