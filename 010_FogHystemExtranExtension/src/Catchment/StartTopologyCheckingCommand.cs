/*
 * Runs a catchment topology check from a button. A dialog first asks whether to limit the check to
 * the current map extent, and then the project topology is validated. Its error state decides what
 * happens next: an error viewer that is already open is refreshed whatever the result, a new
 * viewer opens only when errors exist, and a no-errors message is shown otherwise. Each known
 * failure type maps to its own info or warning message. The command is enabled only for
 * HystemExtran projects.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Utilities.Quick;
using FOG.Interfaces;
using FOG.Project.Topology;
using FOG.Project.Topology.Controls;

namespace Fog.HystemExtran.Extension.Catchment
{
    [Guid("8cc77e82-f094-4fc8-9b81-7992685fe6c3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.StartTopologyCheckingCommand")]
    [ComVisible(true)]
    public sealed class StartTopologyCheckingCommand : FogMxCommand
    {
        #region Constructor

        public StartTopologyCheckingCommand()
        {
            BitmapName = "Fog.HystemExtran.Extension.Catchment.res.StartTopologyCheckingCommand.bmp";

            ResetCaptionMessageTooltip();

            CommandName = "Fog_HystemExtran_Extension_Catchment_StartTopologyCheckingCommand";
        }

        #endregion

        #region Properties

        public override void ResetCaptionMessageTooltip()
        {
            // Caption, message and tooltip share one resource string for every project type.
            SetCaptionMessageTooltip(ProjectTypes.All, Fog.HystemExtran.Extension.Properties.Resources.START_CATCHMENT_TOPOLOGY_CHECKING_COMMAND);
        }

        #endregion

        #region Methods

        protected override void OnClicked()
        {
            bool useCurrentExtent;
            // The dialog is disposed before validation starts; only the extent choice is copied
            // out of it.
            using (var typeSelectionWindow = new FogCatchmentTopologyCheckingDialog(CurrentProject))
            {
                if (typeSelectionWindow.ShowDialog(Context.ApplicationWnd) != DialogResult.OK)
                {
                    return;
                }
                // When UseCurrentExtent is true the map extent is passed, otherwise null.
                useCurrentExtent = typeSelectionWindow.UseCurrentExtent;
            }

            try
            {
                var topology = CurrentProject.Structure.Topology;

                topology.Validate(useCurrentExtent ? Context.DefaultMapContext.Extent : null);
                // The error flag is read once after validation, and that single value decides both
                // whether a new viewer opens and whether the no-errors message appears.
                var hasErrors = topology.Errors.HasErrors;

                var errorViewer = CommonUtils.FindOpenedForms<FogCatchmentTopologyErrorViewer>().FirstOrDefault();
                if (errorViewer != null)
                {
                    // An open viewer is refreshed even when hasErrors is false.
                    errorViewer.PopulateErrorListIfRequired();
                }
                else if (hasErrors)
                {
                    errorViewer = new FogCatchmentTopologyErrorViewer(CurrentProject);
                    errorViewer.Show(Context.ApplicationWnd);
                }

                if (!hasErrors)
                {
                    Context.ShowInfoMessage(FOG.Common.Properties.Resources.TOPOLOGICAL_ERROR_NOT_FOUND);
                }
            }
            catch (OperationAbortedException)
            {
                // A cancellation during validation is reported as information, not as an error.
                Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (FeatureClassGeometryIsInvalidException exc)
            {
                Context.ShowWarningMessage(string.Format(Fog.HystemExtran.Extension.Properties.Resources.TOPOLOGY_CHECK_ABORTED_BECAUSE_GEOMETRY_ERROR_IN_FEAUTURE_CLASS, exc.FeatureClassName));
            }
            catch (FogValidationException valEx)
            {
                Context.ShowWarningMessage(valEx.Message);
            }
            catch (FogTopologyWarningException exc)
            {
                Context.ShowWarningMessage(exc.Message);
            }
            catch (Exception exc)
            {
                // Any other exception is shown with its full ToString text, stack trace included,
                // after the abort notice.
                Context.ShowErrorMessage(FOG.Common.Properties.Resources.ERROR_ABORTS_OPERATION + Environment.NewLine + exc);
            }
        }

        protected override bool IsEnabled()
        {
            // The command needs both the base conditions and a HystemExtran project.
            return base.IsEnabled() && IsCurrentProjectHystemExtran;
        }

        #endregion
    }
}
