/*
 * Triggers catchment calculation on the current project's structure and reports user aborts as
 * info and other failures as full error text. The command is enabled only when the base check
 * passes, the catchment allows calculation, the project is being edited, and some runoff area type
 * is backed by a feature class. Caption texts differ for EPANET consumer and HystemExtran
 * projects.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("23234CAB-F78B-4C19-9341-ABA3792551D0")]
    [ComVisible(true)]
    [ProgId("FOG.Extension.Catchment.CatchmentCalculationCommand")]
    public sealed class CatchmentCalculationCommand : FOGMxCommand
    {
        #region Constructors

        public CatchmentCalculationCommand()
        {
            BitmapName = "FOG.Extension.Catchment.res.CatchmentCalculationCommand.bmp";
            ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "Catchment_CatchmentCalculationCommand";
        }

        #endregion

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.CATCHMENT_CALCULATION_COMMAND);
            SetCaptionMessageTooltip(ProjectTypes.EpaNetConsumer, Resources.DEMAND_ZONE_CALCULATION_COMMAND_CAPTION);
            SetHystemExtranCaptionMessageTooltip(Resources.AREA_CALCULATION_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                CurrentProject.Structure.Catchment.Calculate();
            }
            catch (OperationAbortedException)
            {
                Context.ShowInfoMessage(Common.Properties.Resources.USER_CANCELED);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // base.IsEnabled() is evaluated first, so the catchment is read only after the base
            // check passes, and the area type test runs only when all three conditions hold.
            if (base.IsEnabled() && CurrentProject.Structure.Catchment.IsAllowCalculate && Extension.Editor.IsEditingCurrentProject)
            {
                // Disable calculation if there are no appropriate areaTypes
                return CurrentProject.Structure.RunoffAreaTypes.Any(group => group.Any(
                    areaType => areaType != null && areaType.Element != null && areaType.Element.IsFeatureClass));
            }
            return false;
        }
    }
}
