namespace FOG.Extension.ProjectManagement
{
    #region INCLUDES

    // FOG Libraries
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Extension.Properties;

    #endregion

    /// <summary>
    /// This class provides information to the Command Manager to be
    /// accessed via ArcMap's customize dialog.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("283CDA35-C85E-4ef0-9062-8001013978EC")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.ProjectManagement.ProjectManagementToolbarCommand")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ProjectManagementToolbarCommand : FOGMxCommand
    {
        #region MEMBERS
        /// <summary>
        /// Construction
        /// </summary>
        public ProjectManagementToolbarCommand()
        {
            // Set the button type to checked
            ButtonType = FogButtonTypes.Checked;
            // Set the Docked Toolbar name
            SetDockedToolBarProgIDs(
                ProjectTypes.All, "FOG.Extension.ProjectManagement.ProjectManagementToolbar");

            // Set Bitmap, Category and Caption, Message and Tool Tip
            BitmapName = "FOG.Extension.ProjectManagement.res.ProjectManagementToolbarCommand.bmp";
            // The category is reset before the caption text; the bitmap name, the checked button
            // type and the docked toolbar ProgID are set first, so the base class has them all.
            ResetCategory();
            ResetCaptionMessageTooltip();

            // Set is enabled properties
            m_commandName = "FOG_Extension_ProjectManagement_ProjectManagementToolbarCommand";
        }
        /// <summary>
        /// Reset caption, message and tooltip
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // ProjectTypes.All gives every project type the same caption.
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.PROJECT_MANAGEMENT_TOOLBAR_COMMAND_CAPTION);
        }
        /// <summary>
        /// Command check, see class base implementation for more details.
        /// </summary>
        /// <returns>Flag if able to execute, true when can be executed, false otherwise</returns>
        protected override bool IsEnabled()
        {
            // The toolbar toggle is available only while the extension is enabled. The docked
            // toolbar ProgID set in the constructor must match the toolbar's registered ProgID, or
            // the toggle has nothing to show.
            return Extension.Enabled;
        }
        #endregion
    }
}
