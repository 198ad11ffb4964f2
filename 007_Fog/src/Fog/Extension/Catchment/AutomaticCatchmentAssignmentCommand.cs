/*
 * Runs automatic assignment on the current project's catchment and turns each expected exception
 * kind into an info, warning or error message. The command is enabled only when a project is open
 * and the base checks pass. The project must also be in an edit session, the connection-points
 * element must have a feature layer, and at least one runoff area type must have an element with a
 * feature layer. EPANET and Hystem-Extran projects get their own captions.
 */
using System;
using System.Linq;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Utilities.Quick;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.Catchment;
using static FOG.Interfaces.ProjectTypes;
using CommonResources = FOG.Common.Properties.Resources;

namespace Fog.Extension.Catchment
{
	public abstract class AutomaticCatchmentAssignmentCommand : FogMxCommand
	{
		protected AutomaticCatchmentAssignmentCommand()
		{
			BitmapName = "Fog.Extension.Catchment.res.AutomaticCatchmentAssignmentCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Catchment_AutomaticCatchmentAssignmentCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ALL, new[] { Resources.AUTOMATIC_CATCHMENT_ASSIGNMENT_COMMAND });
			SetCaptionMessageTooltip(N30_EPANET, new[] { Resources.EPANET_CONSUMER_OPERATIONS });
			SetHystemExtranCaptionMessageTooltip(new[] { Resources.AUTOMATIC_AREA_ASSIGNMENT_COMMAND });
		}

		protected override void OnClicked()
		{
			try
			{
				if (CurrentProject != null)
				{
					CurrentProject.Structure.Catchment.AutomaticAssign();
				}
			}
			catch (UserCanceledException)
			{
				// Both cancellation exception types show the same user-canceled notice.
				Context.ShowInfoMessage(CommonResources.CANCELED_BY_USER);
			}
			catch (OperationAbortedException)
			{
				Context.ShowInfoMessage(CommonResources.CANCELED_BY_USER);
			}
			catch (FeatureClassGeometryIsInvalidException exception)
			{
				Context.ShowWarningMessage(
					string.Format(CommonResources.AUTOMATIC_ASSIGNMENT_ABORTED_BECAUSE_GEOMETRY_ERROR_IN_FEAUTURE_CLASS,
						exception.FeatureClassName));
			}
			catch (FogValidationException exception)
			{
				Context.ShowWarningMessage(exception.Message);
			}
			catch (FogCatchmentException exception)
			{
				Context.ShowErrorMessage(exception.Message);
			}
			catch (Exception exception)
			{
				// Any other failure shows Exception.ToString(), which includes the stack trace.
				Context.ShowErrorMessage(exception.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			if (CurrentProject == null)
			{
				return false;
			}

			var structure = CurrentProject.Structure;

			if (!base.IsEnabled())
			{
				return false;
			}

			if (!Extension.Editor.IsEditingCurrentProject)
			{
				return false;
			}

			// The connection points element is looked up by its name in the project structure;
			// without its feature layer there is nothing to assign areas to.
			var connectionPointsElement = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
			if (connectionPointsElement.ESRIFeatureLayer == null)
			{
				return false;
			}

			// RunoffAreaTypes is a set of groups; one area type in any group with a loaded feature
			// layer is enough to enable the command.
			return structure.RunoffAreaTypes.Any(
				group => group.Any(areaType => (areaType.Element != null && areaType.Element.ESRIFeatureLayer != null)));
		}
	}
}
