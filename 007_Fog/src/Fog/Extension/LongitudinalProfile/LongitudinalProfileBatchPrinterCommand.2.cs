/*
 * Implements a button that starts batch printing or exporting of longitudinal profiles through the
 * extension's profile manager. The button is enabled only when the base checks pass and the
 * current project structure contains a longitudinal-sections element. On failure, a stop-icon
 * message box shows a fixed resource text followed by the exception's message on a new line.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;
using System.Windows.Forms;

namespace FOG.Extension.LongitudinalProfile
{
    /// <summary>
    /// Команда печати продольных профилей
    /// </summary>
    [Guid("419114DC-93D4-49E5-B400-F48367DB949B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.LongitudinalProfile.LongitudinalProfileBatchPrinterCommand")]
    public sealed class LongitudinalProfileBatchPrinterCommand : FOGMxCommand
    {
        public LongitudinalProfileBatchPrinterCommand()
        {
            // ReSharper disable DoNotCallOverridableMethodsInConstructor
            ButtonType = FogButtonTypes.Button;
            // The bitmap name is an embedded-resource path under the LongitudinalProfile res
            // folder.
            BitmapName = "FOG.Extension.LongitudinalProfile.res.LongitudinalProfileBatchPrinterCommand.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_LongitudinalProfileBatchPrinter";
            // ReSharper restore DoNotCallOverridableMethodsInConstructor
        }

        /// <summary>
        /// Bьґџ юс°эютыхэ т ХБЃ ё юсЁрсюҐърш ёюс√Ґшщ
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, 
                Resources.LONGITUDINAL_PROFILE_BATCH_PRINTING_CAPTION);
        }

        protected override void OnClicked()
        {
            try
            {
                // Printing and export are both handled by the profile manager in this single call.
                Extension.ProfileManager.BatchPrintExportProfiles();
            }
            catch (Exception ex)
            {
                // Joins the localized error text and the exception message with
                // Environment.NewLine, so the specific cause appears on its own line under the
                // general error.
                Context.ShowMessage(
                    Common.Properties.Resources.ERROR_CANT_BATCH_PRINT_LONGITUDINAL_PROFILES + Environment.NewLine + ex.Message,
                    Common.Properties.Resources.ERROR_CAPTION,
                     MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        protected override bool IsEnabled()
        {
            // Looks up the longitudinal-sections element by name and compares it with null, so a
            // project without that element leaves the button disabled.
            return base.IsEnabled() &&
                CurrentProject.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME] != null; 
        }
    }
}
