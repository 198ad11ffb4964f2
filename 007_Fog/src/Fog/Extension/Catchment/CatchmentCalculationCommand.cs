/*
 * Runs the catchment calculation of the current project, but first warns and returns when no
 * runoff area type has an element that is a feature class. The command is enabled only when the
 * base checks pass, the catchment allows calculation and the current project is being edited.
 */
using System;
using System.Linq;
using FOG.Common;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using static FOG.Interfaces.ProjectTypes;
using CommonResources = FOG.Common.Properties.Resources;

namespace Fog.Extension.Catchment
{
	public abstract class CatchmentCalculationCommand : FogMxCommand
	{
		protected CatchmentCalculationCommand()
		{
			BitmapName = "Fog.Extension.Catchment.res.CatchmentCalculationCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Catchment_CatchmentCalculationCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ALL, new[] { Resources.CATCHMENT_CALCULATION_COMMAND });
			SetCaptionMessageTooltip(N30_EPANET, new[] { Resources.DEMAND_ZONE_CALCULATION_COMMAND_CAPTION });
			SetHystemExtranCaptionMessageTooltip(new[] { Resources.AREA_CALCULATION_COMMAND });
		}

		protected override void OnClicked()
		{
			try
			{
				// The null-conditional skips empty slots inside a group instead of throwing on
				// them.
				var hasLayers = CurrentProject.Structure.RunoffAreaTypes
					.Any(group => group.Any(areaType => areaType?.Element != null && areaType.Element.IsFeatureClass));
				if (!hasLayers)
				{
					Context.ShowWarningMessage(Resources.NO_AREA_TO_CALCULATE_EXISTS_IN_PROJECT);
					return;
				}

				CurrentProject.Structure.Catchment.Calculate();
			}
			catch (OperationAbortedException)
			{
				// Cancellation shows a notice; any other exception shows its full text with the
				// stack trace.
				Context.ShowInfoMessage(CommonResources.USER_CANCELED);
			}
			catch (Exception exception)
			{
				Context.ShowErrorMessage(exception.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			if (!base.IsEnabled())
			{
				return false;
			}

			if (!CurrentProject.Structure.Catchment.IsAllowCalculate)
			{
				return false;
			}

			return Extension.Editor.IsEditingCurrentProject;
		}
	}
}
