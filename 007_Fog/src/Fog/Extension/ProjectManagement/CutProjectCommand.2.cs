/*
 * A command that cuts the current project through the project repository. It reopens that project
 * if the cut fails or leaves no project open. The command is enabled only when the base rule
 * allows it, a project structure exists, and at least one feature layer has a non-empty selection.
 * A CalveNiaManagementException is shown as a warning with its message; any other exception is
 * shown as an error with its full text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;
using FOG.Project.ProjectManagement;
using FOG.Extension.Base;

using ESRI.ArcGIS.Carto;

namespace FOG.Extension.ProjectManagement
{
	[Guid("4964A8D1-ACF0-4274-BB73-D57AF60F0693")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.ProjectManagement.CutProjectCommand")]
	[ComVisible(true)]
	public sealed class CutProjectCommand : FOGMxCommand
	{
		public CutProjectCommand()
			: base()
		{
			BitmapName = "FOG.Extension.ProjectManagement.res.CutProjectCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "ProjectManagement_CutProjectCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.CUT_PROJECT_COMMAND);
		}

		protected override void OnClicked()
		{
			try
			{
				// Captured before cutting, because this reference is what gets reopened
				// afterwards.
				var currentProject = Extension.ProjectRepository.CurrentProject;

				var res = Extension.ProjectRepository.CutProject(currentProject);

				// Show a message if can't be done
				if (!res)
				{
					Context.ShowWarningMessage(FOG.Common.Properties.Resources.ERROR_CANT_CUT_PROJECT);

					// Return to the project.
					Extension.ProjectRepository.OpenProject(currentProject);
				}
				else if (Extension.ProjectRepository.CurrentProject == null && currentProject != null)
				{
					// Open the project back since user had canceled the cutting procedure.
					Extension.ProjectRepository.OpenProject(currentProject);
				}
			}
			catch (CalveNiaManagementException exp)
			{
				Context.ShowWarningMessage(exp.Message);
			}
			catch (Exception exp)
			{
				// Full exception text, unlike the warning above, which shows only the message.
				Context.ShowErrorMessage(exp.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			var currentProject = base.CurrentProjectStructure;

			if (base.IsEnabled()
				&& currentProject != null)
			{
				try
				{
					// Keeps feature-layer elements whose ESRIFeatureLayer is non-null and yields
					// those layers.
					var layers = from element in currentProject.Elements
								 where element.IsFeatureLayer
								 let layer = new { element = element, layer = element.ESRIFeatureLayer }
								 where layer.layer != null
								 select layer.layer;

					// Any stops at the first layer with a selection; no selected feature anywhere
					// disables the command.
					return layers.Any(layer => CartoUtils.HasNotEmptySelection(layer));
				}
				catch (Exception exp)
				{
					// Skip - nothing to do...
				}
			}

			// Also reached when inspecting the layers throws, so an error disables the command.
			return false;
		}
	}
}
