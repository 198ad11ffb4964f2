/*
 * Starts batch printing or export of longitudinal profiles through the profile manager. It uses
 * the same enable rule as the profile manager command and requires the longitudinal sections
 * element. On failure it shows a message box with the common batch print error and the exception
 * message.
 */
using System;
using System.Windows.Forms;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class LongitudinalProfileBatchPrinterCommand : FogMxCommand
    {
        public LongitudinalProfileBatchPrinterCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.LongitudinalProfileBatchPrinterCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_LongitudinalProfileBatchPrinter";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.LONGITUDINAL_PROFILE_BATCH_PRINTING_CAPTION,
                                                           });
        }


        protected override void OnClicked()
        {
            try
            {
                // BatchPrintExportProfiles decides what gets printed or exported.
                Extension.ProfileManager.BatchPrintExportProfiles();
            }
            catch (Exception ex)
            {
                // The fixed error text and the exception message are joined by a line break and
                // shown with the common error caption and icon.
                Context.ShowMessage(
                    FOG.Common.Properties.Resources.ERROR_CANT_BATCH_PRINT_LONGITUDINAL_PROFILES + Environment.NewLine + ex.Message,
                    FOG.Common.Properties.Resources.ERROR_CAPTION,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        protected override bool IsEnabled()
        {
            // Enabled whenever the longitudinal sections element exists; no selection is needed.
            return base.IsEnabled() && CurrentProject.Structure[
                StructureConstants.LongitudinalSections.ELEMENT_NAME] != null;
        }
    }
}
