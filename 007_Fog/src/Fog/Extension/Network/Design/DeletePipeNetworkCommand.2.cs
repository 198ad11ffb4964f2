/*
 * Deletes the selected pipe network entities by handing the work to a removal workflow. The
 * workflow is built in OnCreated from the extension and context, so OnClicked and IsEnabled rely
 * on that call having run first. The command is enabled only when the base checks pass and the
 * workflow reports that deleting makes sense, and an exception from the delete is shown as an
 * error message instead of propagating.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.Network;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Extension.Network.Design
{

	[ComVisible(true)]
	[Guid("E380BA45-E316-4a5a-B5CB-5D82B377806A")]
	[ProgId("FOG.Extension.Network.DeletePipeNetworkTool")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class DeletePipeNetworkCommand : FOGMxCommand
	{
		private FogNetworkEntitiesRemovingWorkflow m_workflow;

		public DeletePipeNetworkCommand()
		{
			base.BitmapName = "FOG.Extension.Network.Design.res.DeletePipeNetworkCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "FOGDesign_DeletePipeNetworkCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(ProjectTypes.ANY_PROJECT, new string[]
			{
				Resources.DELETE_PIPE_NETWORK_COMMAND
			});
		}

		protected override void ValidateDemoMode(DemoModeUsage demoMode)
		{
			// READ usage returns without the base validation; every other usage goes through it.
			if (demoMode == DemoModeUsage.READ)
			{
				return;
			}
			base.ValidateDemoMode(demoMode);
		}

		protected override void OnClicked()
		{
			try
			{
				this.m_workflow.DeleteSelected();
			}
			catch (Exception ex)
			{
				base.Context.ShowErrorMessage(ex.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			return base.IsEnabled() && this.m_workflow.MakesSense();
		}

		protected override void OnCreated()
		{
			base.OnCreated();
			this.m_workflow = new FogNetworkEntitiesRemovingWorkflow
			{
				Extension = base.Extension,
				Context = base.Context
			};
		}
	}
}
