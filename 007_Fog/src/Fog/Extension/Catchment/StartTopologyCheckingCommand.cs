/*
 * Runs a topology validation of the current project after the user confirms a dialog. The check
 * covers either the current map extent or no extent at all. Afterwards it refreshes an open error
 * viewer or opens a new one when errors exist, and reports a clean result with an info message.
 * The command is enabled only for HystemExtran projects.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Topology.Controls;

namespace FOG.Extension.Catchment
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.StartTopologyCheckingCommand")]
    [ComVisible(true)]
    [Guid("3613AC2F-FD78-4bcf-BFE3-647037B791A8")]
    public sealed class StartTopologyCheckingCommand : FOGMxCommand
    {
        public StartTopologyCheckingCommand()
            : base()
        {
            this.BitmapName = "FOG.Extension.Catchment.res.StartTopologyCheckingCommand.bmp";
			this.ResetCategory();
			ResetCaptionMessageTooltip();
            m_commandName = "Catchment_StartTopologyCheckingCommand";
        }

		public override void ResetCaptionMessageTooltip()
        {
        	this.SetCaptionMessageTooltip(
                ProjectTypes.All, 
                Properties.Resources.START_CATCHMENT_TOPOLOGY_CHECKING_COMMAND);
        }

        protected override void OnClicked()
        {
            Boolean isValidateCurrentExtent;
            // The dialog is disposed before validation starts. Only its extent choice is carried
            // forward.
            using (FogCatchmentTopologyCheckingDialog fogTopologyCheckingForm = new FogCatchmentTopologyCheckingDialog(this.CurrentProject)) 
            {
                if (fogTopologyCheckingForm.ShowDialog(this.Context.ApplicationWnd) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                isValidateCurrentExtent = fogTopologyCheckingForm.UseCurrentExtent;
            }

            try
            {
                IFogTopology fogTopology = this.CurrentProject.Structure.Topology;
                // When the dialog's extent option is off, null is passed instead of the map
                // extent.
                fogTopology.Validate(isValidateCurrentExtent ? this.Context.DefaultMapContext.Extent : null);
                Boolean isFound = fogTopology.Errors.HasErrors;

                // An already open viewer is reinitialized whether or not errors were found, so it
                // never shows stale results. A new viewer is created only when errors exist.
                FogCatchmentTopologyErrorViewer errorWindow = CommonUtils.FindOpenedForms<FogCatchmentTopologyErrorViewer>().FirstOrDefault();
                if (errorWindow != null)
                {
                    errorWindow.Initialize();
                }
                else if (isFound)
                {
                    errorWindow = new FogCatchmentTopologyErrorViewer(this.CurrentProject);
                    errorWindow.Show(this.Context.ApplicationWnd);
                }
                // The "not found" message appears even if an open viewer was just reinitialized.
                if (!isFound) 
                {
                    this.Context.ShowInfoMessage(FOG.Common.Properties.Resources.TOPOLOGICAL_ERROR_NOT_FOUND); 
                }
            }
            catch (OperationAbortedException)
            {
                // A user cancel during validation is reported as information, not as an error.
                this.Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (FOG.Project.Topology.FogTopologyWarningException exWarning)
            {
                // Topology warnings are shown with their own message. This catch sits before the
                // general one so warnings are not reported as errors.
                this.Context.ShowWarningMessage(exWarning.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is shown with a localized prefix followed by the full
                // exception text.
                this.Context.ShowErrorMessage(FOG.Common.Properties.Resources.ERROR_ABORTS_OPERATION + Environment.NewLine + ex);
            }
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() && this.IsCurrentProjectHystemExtran;
        }
    }
}
