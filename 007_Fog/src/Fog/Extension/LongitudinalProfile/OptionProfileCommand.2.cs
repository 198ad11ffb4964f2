/*
 * Toolbar button that opens the longitudinal profile options through
 * ProfileManager.ShowProfileOptions. It overrides no IsEnabled, so its enabled state comes
 * entirely from FOGMxCommand.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Extension;
using FOG.Extension.Properties;
using FOG.Interfaces;



using ESRI.ArcGIS.Geodatabase;

namespace FOG.Extension.LongitudinalProfile
{
    [Guid("B5D5F451-7509-4c94-9281-EB02A20312F5")]
    [ProgId("FOG.Extension.LongitudinalProfile.OptionProfileCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class OptionProfileCommand : FOGMxCommand
    {
        #region class constructor

        public OptionProfileCommand()
            : base()
        {
            base.ButtonType = FogButtonTypes.NORMAL_BUTTON;
            base.BitmapName = @"FOG.Extension.LongitudinalProfile.res.OptionProfile.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_OptionProfileCommand";
        }

        #endregion
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any, new string[] { Resources.OPTION_PROFILE_COMMAND });
        }

        protected override void OnClicked()
        {
            try
            {
                // Any exception raised while showing the options is caught here.
                Extension.ProfileManager.ShowProfileOptions();
            }
            catch (Exception)
            {
                // The failure is replaced by a fixed stop-icon message with the common error
                // caption. The exception details are not shown to the user.
                base.Context.ShowMessage(Common.Properties.Resources.ERROR_OPTION_PROFILE, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
