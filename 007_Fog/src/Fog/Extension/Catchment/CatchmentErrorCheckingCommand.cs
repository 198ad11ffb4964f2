/*
 * Runs the current project's catchment error checker, if one exists, and shows any exception text
 * as an error. Without a checker the command is disabled. Hystem-Extran projects enable it as soon
 * as a checker exists, while other types also need at least one checker item.
 */
using System;
using System.Linq;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using static FOG.Interfaces.ProjectTypes;

namespace Fog.Extension.Catchment
{
	public abstract class CatchmentErrorCheckingCommand : FogMxCommand
	{
		protected CatchmentErrorCheckingCommand()
		{
			BitmapName = "Fog.Extension.Catchment.res.CatchmentErrorCheckingCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Catchment_CatchmentErrorCheckingCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ALL, new[] { Resources.CATCHMENT_ERROR_CHECKING_COMMAND });
		}

		protected override void OnClicked()
		{
			try
			{
				var errorChecker = CurrentProject.Structure.Catchment.ErrorChecking;
				errorChecker?.Check();
			}
			catch (Exception exception)
			{
				Context.ShowErrorMessage(exception.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			var project = CurrentProject;
			if (!base.IsEnabled())
			{
				return false;
			}

			var errorChecker = project.Structure.Catchment.ErrorChecking;
			if (errorChecker == null)
			{
				return false;
			}

			// Hystem-Extran skips the item check, so the command stays enabled even when the
			// checker has no items.
			if (project.ProjectType == ProjectTypes.N30_HYSTEM_EXTRAN)
			{
				return true;
			}

			var items = errorChecker.Items;
			return items != null && items.Any();
		}
	}
}
