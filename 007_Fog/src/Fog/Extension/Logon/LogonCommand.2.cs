/*
 * Adds a context-menu command that starts the project repository's logon. Its enabled check always
 * answers true. Each time it is asked, it first tells the button manager, if one exists, to
 * resynchronize the enabled state of the buttons.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Connection;

using FOG.Extension.Properties;

namespace FOG.Extension.Logon
{
	/// <summary>	
	/// Command for the Logon
	/// </summary>
	[ProgId("FOG.Extension.Logon.LogonCommand"), ComVisible(true), Guid("A107FF96-9203-4ca7-92AE-3190690DFB27"), ClassInterface(ClassInterfaceType.None)]
	public sealed class LogonCommand : FOGMxCommand
	{
		public LogonCommand()
		{
			ButtonType = FogButtonTypes.ContextMenu;
			BitmapName = "FOG.Extension.Logon.res.LogonCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();

			m_commandName = "Logon_LogonCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{

			SetCaptionMessageTooltip(ProjectTypes.Unknown,				
				Resources.LOGON_COMMAND);			
		}
		#endregion		

        protected override bool IsEnabled()
        {
            // The resync is skipped when no button manager is set.
            if (Extension.ButtonManager != null)
            {
                Extension.ButtonManager.SynchronizeButtonsEnableState();
            }
            // Logon stays available regardless of project or edit state.
            return true;
        }


		protected override void OnClicked()
		{            
            Extension.ProjectRepository.Logon(false);		
		}
	}
}
