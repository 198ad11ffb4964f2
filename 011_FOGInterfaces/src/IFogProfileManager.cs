namespace FOG.Interfaces
{
    /// <summary>
    /// Entry point for longitudinal profile features; call Initialize with the extension first.
    /// </summary>
    public interface IFogProfileManager
    {
        void Initialize(IFogExtension fogExtension);

        /// <summary>
        /// Shows the profile manager main form.
        /// </summary>
        void LoadProfileManager();
        /// <summary>
        /// Loads the map selection to profile.
        /// </summary>
        void LoadMapSelectionToProfile();

        /// <summary>
        /// Show the passed section.
        /// </summary>
        void LoadSectionToLongitudinalProfile(IFOGLongitudinalSection longitudinalSection);
        /// <summary>
        /// Loads the profile manager to show the current map selection.
        /// </summary>
        void LoadProfileManagerWithMapSelection();
        /// <summary>
        /// Shows the profile manager options window.
        /// </summary>
        void ShowProfileOptions();
        /// <summary>
        /// Zooms the map to the current section.
        /// </summary>
        void ZoomMapToCurrentLongitudinalSection();
        /// <summary>
        /// Closes the profile window.
        /// </summary>
        void CloseProfileWindow();
        /// <summary>
        /// Reloads the network values shown in the profile.
        /// </summary>
        void ReloadProfileNetworkValues();
        /// <summary>
        /// Copies the current profile into a layout element.
        /// </summary>
        void MirrorProfileToLayoutElement();
        /// <summary>
        /// Turns the selected profile element, or the default one, into plain graphics.
        /// </summary>
        void ConvertSelectedOrDefaultProfileElementToGraphics();

        /// <summary>
        /// Prints or exports many profiles in one batch.
        /// </summary>
        void BatchPrintExportProfiles();
    }
}
