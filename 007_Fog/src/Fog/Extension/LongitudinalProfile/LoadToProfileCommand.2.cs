/*
 * Toolbar button that loads the manholes currently selected on the map into a longitudinal
 * profile. IsEnabled requires a manholes element that has a selection. OnClicked shows a wait
 * cursor while ProfileManager does the loading and reports any failure with a single error
 * message.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension;
using CalveNia;
using FOG.Extension.LongitudinalProfile;



using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Classes;
using FOG.Common.Controls;
using FOG.Common.Properties;

namespace FOG.Extension.LongitudinalProfile
{
    [GuidAttribute("2A033B1D-B002-4fab-A16E-6FA2DDF0D227")]
    [ProgId("FOG.Extension.LongitudinalProfile.LoadToProfileCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class LoadToProfileCommand : FOGMxCommand
    {
        #region class constructor

        public LoadToProfileCommand()
        {
            base.ButtonType = FogButtonTypes.NORMAL_BUTTON;
            base.BitmapName = @"FOG.Extension.LongitudinalProfile.res.LoadToProfile.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_LoadToProfileCommand";
        }

        #endregion
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any, new string[] { FOG.Extension.Properties.Resources.LOAD_TO_PROFILE_COMMAND });
        }

        protected override void OnClicked()
        {
            try
            {
                // The inner try/finally puts back the default cursor before the outer catch shows
                // the error. The dialog therefore never appears under a wait cursor, and a failure
                // cannot leave the cursor stuck.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    Extension.ProfileManager.LoadMapSelectionToProfile();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception)
            {
                Context.ShowErrorMessage(Resources.ERROR_CANT_LOAD_TO_LP);
            }
        }

        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
            {
                return false;
            }

            // The indexer yields null when the project has no manholes element. The && below
            // short-circuits, so IsExistSelection is read only on an element that was found.
            IFogElement manholes = this.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];

            return manholes != null && manholes.IsExistSelection;
        }
    }
}
