/*
 * Adds a combobox-type command that registers the interpolate toolbar as its docked toolbar under
 * ProjectTypes.Unknown. It has no click action of its own.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Network
{
	/// <summary>
	/// Show interpolate toolbar command
	/// </summary>
	[ProgId("FOG.Extension.Network.InterpolateCommand"), ComVisible(true), Guid("CCFF6766-5F76-40ed-8189-8D54D29BBAD3"), ClassInterface(ClassInterfaceType.None)]
	public sealed class InterpolateCommand : FOGMxCommand
	{
		public InterpolateCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Combobox;			
			SetDockedToolBarProgIDs(ProjectTypes.Unknown, new string[] {"FOG.Extension.Network.InterpolateToolbar"});
			BitmapName = "FOG.Extension.Network.res.InterpolateCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_InterpolateCommand";
		}

		#region implementing abstract members

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.INTERPOLATE_COMMAND);						
		}
		#endregion
        
        protected override bool IsEnabled()
        {
            // Besides the base rules, an edit session on the current project must be open. The
            // command is disabled whenever it is not.
            return base.IsEnabled() &&
                Extension.Editor.IsEditingCurrentProject;
        }
	}
}
