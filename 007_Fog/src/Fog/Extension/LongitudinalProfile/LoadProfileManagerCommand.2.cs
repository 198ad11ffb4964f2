/*
 * Toolbar button that opens the longitudinal profile manager through the extension's
 * ProfileManager. The constructor sets the button kind, bitmap resource, category, caption and
 * command name. IsEnabled lets the button run only while the project structure has a longitudinal
 * sections element. OnClicked turns any failure into a fixed error dialog.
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
    [Guid("0CFC5A19-5FDD-480c-9939-063F9DCEB949")]
    [ProgId("FOG.Extension.LongitudinalProfile.LoadProfileManagerCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class LoadProfileManagerCommand : FOGMxCommand
    {
        #region class constructor

        public LoadProfileManagerCommand(): base()
        {
            base.ButtonType = FogButtonTypes.NORMAL_BUTTON;
            base.BitmapName = @"FOG.Extension.LongitudinalProfile.res.LoadProfileManager.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_LoadProfileManagerCommand";
        }

        #endregion
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any, new string[] { Resources.LOAD_PROFILE_MANAGER_COMMAND });
        }

        protected override void OnClicked()
        {
            try
            {
                Extension.ProfileManager.LoadProfileManager();
            }
            catch (Exception)
            {
                // The exception itself is discarded, so the user sees only the generic stop
                // message with the common error caption and no detail about what failed.
                base.Context.ShowMessage(FOG.Common.Properties.Resources.ERROR_LOAD_LPM, FOG.Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        protected override bool IsEnabled()
        {
            // Both checks must pass: the base check first, then a non-null indexer lookup of the
            // longitudinal sections element. A project without that element greys the button out.
            return base.IsEnabled() && CurrentProject.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME] != null;
        }
    }
}
