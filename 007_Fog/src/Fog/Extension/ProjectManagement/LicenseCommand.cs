/*
 * Command that shows the extension's license dialog. It is marked always active, is always enabled
 * and skips the base demo-mode check when the usage is None. Clicks enter through a sealed OnClick
 * that calls OnClicked directly. A failure inside the dialog becomes a warning message, and
 * anything that still escapes is only written to trace output.
 */
using System;

using Fog.Extension.Impl;

using FOG.Common;
using Fog.Extension.Properties;
using FOG.Interfaces;
using System.Diagnostics;

namespace Fog.Extension.ProjectManagement
{
    public abstract class LicenseCommand : FogBaseMxCommandItem
    {
        public LicenseCommand()
            : base()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.LicenseCommand.bmp";
            this.ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_LicenseCommand";
            AlwaysActive = true;
        }

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.All, Resources.LICENSE_COMMAND);
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.None) // LICENSE commands always available
                return;
            base.ValidateDemoMode(demoMode);
        }

		/// <summary>
		/// Catch any exception in mouse click event handling
		/// (see base.OnClick) to avoid ArgGis error propagation
		/// </summary>
		sealed public override void OnClick()
		{
			try
			{
				this.OnClicked();
			}
			catch (Exception e)
			{
				// Only traced, so the user sees no message for errors escaping OnClicked.
				Trace.WriteLine(e.ToString());
			}
		}

		protected override void OnClicked()
		{
			try
			{
				this.Extension.License.ShowLicenseDialog();
			}
			catch (Exception e)
			{
				this.Context.ShowWarningMessage(e.Message);
			}
		}

        protected override bool IsEnabled()
        {
            return true;
        }
    }
}
