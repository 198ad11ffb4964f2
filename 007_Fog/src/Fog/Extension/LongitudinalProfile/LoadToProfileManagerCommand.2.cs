/*
 * Toolbar button that opens the profile manager filled with the current map selection. It needs a
 * manholes element, a longitudinal sections element and a selection on the manholes. Unlike the
 * plain load command, its error dialog also carries the exception text.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Common.Classes;
using FOG.Common.Properties;
using FOG.Extension.LongitudinalProfile;
using FOG.Interfaces;
using CalveNia;



using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Controls;

namespace FOG.Extension.LongitudinalProfile
{
    [Guid("0D7F584E-61F2-406c-A150-A814184F3F12")]
    [ProgId("FOG.Extension.LongitudinalProfile.LoadToProfileManagerCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class LoadToProfileManagerCommand : FOGMxCommand
    {
        #region class constructor

        public LoadToProfileManagerCommand()
            : base()
        {
            base.ButtonType = FogButtonTypes.NORMAL_BUTTON;
            base.BitmapName = @"FOG.Extension.LongitudinalProfile.res.LoadToProfileManager.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_LoadToProfileManagerCommand";
        }

        #endregion
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any, new string[] { FOG.Extension.Properties.Resources.LOAD_TO_PROFILE_MANAGER_COMMAND });
        }

        protected override void OnClicked()
        {
            try
            {
                Extension.ProfileManager.LoadProfileManagerWithMapSelection();
            }
            catch (Exception ex)
            {
                // The message is the fixed load error, a line break, then ex.Message. A failure
                // text such as "X" therefore appears on its own second line under the generic
                // error.
                base.Context.ShowErrorMessage(Resources.ERROR_LOAD_LPM + Environment.NewLine + ex.Message);
            }
        }

        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
            {
                return false;
            }

            IFogElement manholes = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement profiles = CurrentProject.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME];

            // Both null checks come before IsExistSelection, so a missing manholes element returns
            // false instead of throwing. A manhole selection alone is not enough when the project
            // lacks longitudinal sections.
            return manholes != null && profiles != null && manholes.IsExistSelection;
        }
    }
}
