/*
 * A COM-visible button with a pop-up that links ResultsToolbar for every project type, loads its
 * bitmap from an embedded resource, and takes its caption from the resources.
 */
using FOG.Interfaces;
using Fog.Extension.Impl;
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Results
{
    [ProgId("Fog.HystemExtran.Extension.Results.ResultsToolbarCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("35853421-35af-4efe-af2a-13331bd9b228")]
    public sealed class ResultsToolbarCommand : FogMxCommand
    {
        public ResultsToolbarCommand()
            : base()
        {
            // Any exception during setup is caught and ignored, so construction finishes with only
            // the settings made before the failure.
            try
            {
                ButtonType = FogButtonTypes.ButtonWithPopUp;
                // Ties the ResultsToolbar type to this button for all project types.
                SetDockedToolBarTypes(ProjectTypes.All, new Type[] { typeof(ResultsToolbar) });
                BitmapName = @"Fog.HystemExtran.Extension.Results.res.ResultsToolbarCommand.bmp";
                ResetCaptionMessageTooltip();
                CommandName = "Fog_HystemExtran_Extension_Results_ResultsToolbarCommand";
            }
            catch { }
        }

        /// <summary>
        /// Called from the constructor and overridable; it sets the same resource caption for all
        /// project types.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                Properties.Resources.RESULTS_TOOLBAR_COMMAND_CAPTION);
        }
    }
}
