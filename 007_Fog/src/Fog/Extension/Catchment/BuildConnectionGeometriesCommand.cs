/*
 * Builds connection geometries for the current project, passing the command caption along, and
 * reports user aborts as info and other failures as full error text. The command is offered only
 * for HystemExtran projects while the current project is being edited.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("6305A468-8C2B-44EC-BEA2-5B0EF2DE3786")]
	[ComVisible(true)]
	[ProgId("FOG.Extension.Catchment.BuildConnectionGeometriesCommand")]
	public sealed class BuildConnectionGeometriesCommand : FOGMxCommand
	{
		public BuildConnectionGeometriesCommand()
		{
			BitmapName = "FOG.Extension.Catchment.res.BuildConnectionGeometriesCommand.bmp";
			ResetCategory();
			
			ResetCaptionMessageTooltip();

			m_commandName = "Catchment_BuildConnectionGeometriesCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.BUILD_CONNECTION_GEOMETRIES);
		}

		protected override void OnClicked()
		{
			// Without a project there is nothing to build, so the click is ignored.
			if (CurrentProject == null)
				return;

			try
			{
				CurrentProject.Structure.Catchment.BuildConnectionGeometries(Caption);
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
			// All three conditions must hold; the base check runs first.
			return base.IsEnabled() && IsCurrentProjectHystemExtran &&
				Extension.Editor.IsEditingCurrentProject;
		}
	}
}
