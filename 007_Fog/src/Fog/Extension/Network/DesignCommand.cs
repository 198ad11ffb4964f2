/*
 * Adds a combobox-type command that registers the network design toolbar as its docked toolbar
 * under ProjectTypes.Unknown. It has no click handler or enabled check of its own, so its state
 * comes wholly from the base class. The interpolate and assign commands, by contrast, also require
 * an edit session.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Network
{
	/// <summary>
	/// Command for network design toolbar caller
	/// </summary>
	[ProgId("FOG.Extension.Network.DesignCommand"), ComVisible(true), Guid("696B622D-E2C4-4a3a-B9A3-95755D9E5A1C"), ClassInterface(ClassInterfaceType.None)]
	public sealed class DesignCommand : FOGMxCommand
	{
		public DesignCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Combobox;			
			SetDockedToolBarProgIDs(ProjectTypes.Unknown, new string[] {"FOG.Extension.Network.NetworkDesignToolbar"});
			BitmapName = "FOG.Extension.Network.res.DesignCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_DesignCommand";
		}


		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.DESIGN_COMMAND);			
		}
		#endregion        

	}
}
