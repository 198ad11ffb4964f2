/*
 * Runs error checking on the current project's pipe network when clicked, ignoring any result;
 * otherwise it only sets the bitmap, category, command name, and a caption, message and tooltip
 * for any project type.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Runtime.InteropServices;

namespace FOG.Extension.Network.Design
{
	[ComVisible(true)]
	[Guid("1C38AB5F-F18D-4bde-B8F6-6DE487FC13F5")]
	[ProgId("FOG.Extension.Network.NetworkErrorCheckingCommand")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class NetworkErrorCheckingCommand : FOGMxCommand
	{
		public NetworkErrorCheckingCommand()
		{
			base.BitmapName = "FOG.Extension.Network.Design.res.NetworkErrorCheckingCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "FOGDesign_NetworkErrorCheckingCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(ProjectTypes.ANY_PROJECT, new string[]
			{
				Resources.NETWORK_ERROR_CHECKING_COMMAND
			});
		}

		protected override void OnClicked()
		{
			base.CurrentProject.Structure.Network.PerformErrorChecking();
		}
	}
}
