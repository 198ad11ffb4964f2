/*
 * Toolbar command that clips the laserscan elevation data to the model boundary: each click
 * creates a LaserscanClipManager and calls ClipElevationDataToModelBoundary. Construction sets the
 * bitmap, the category, a resource caption and the command name. Errors appear as the exception's
 * full text in the context's error display.
 */
using System;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using CalveNia.HE7Flooding2D.LaserscanTools;

namespace CalveNia.HE7Flooding2D.Toolbar.Tools
{
    /// <summary>
    /// Summary description for LaserscanClipCommand.
    /// Clips the laserscan elevation data to the model boundary.
    /// </summary>
    [Guid("e86b13a1-41be-45d2-91e8-a62e723ddc44")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Tools.LaserscanClipCommand")]  
    public sealed class LaserscanClipCommand : FOGMxCommand
    {
        public LaserscanClipCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Tools.res.ClipElevationData.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Tools_LaserscanCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.CLIP_LASERSCAN_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // A new manager is created on each click, so each clip starts from a fresh
                // instance.
                LaserscanClipManager laserscanClipMan = new LaserscanClipManager();
                laserscanClipMan.ClipElevationDataToModelBoundary();
            }
            catch (Exception e)
            {
                // The error is caught here so a failed clip does not leave the click handler
                // unhandled.
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
