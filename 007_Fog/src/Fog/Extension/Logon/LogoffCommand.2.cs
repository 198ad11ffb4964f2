/*
 * Adds a plain button that logs the current user off through the project repository. It is enabled
 * whenever a user is logged on, without asking the base class. Its demo-mode check is overridden
 * to do nothing.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project;

using FOG.Extension.Properties;

namespace FOG.Extension.Logon
{
	/// <summary>	
	/// Command for the Logoff 
	/// </summary>
	[ProgId("FOG.Extension.Logon.LogoffCommand"), ComVisible(true), Guid("07CF9264-C850-47ea-A753-E3024F08EA8B"), ClassInterface(ClassInterfaceType.None)]
	public sealed class LogoffCommand : FOGMxCommand
	{
		public LogoffCommand()
		{
			ButtonType = FogButtonTypes.Button;
			BitmapName = "FOG.Extension.Logon.res.LogoffCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();

			m_commandName = "Logon_LogoffCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.LOGOFF_COMMAND);													
		}
		#endregion                

        /// <summary>
        /// The empty override means no demo-mode validation runs for this command.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            //Do not validate it            
        }

		protected override void OnClicked()
		{			
			Extension.ProjectRepository.Logoff();			
		}

        /// <summary>
        /// Checks whether command enbled
        /// </summary>		
        protected override bool IsEnabled()
        {
			// base.IsEnabled is not consulted, so this command's state depends only on whether a
			// current user is set.
			return Extension.ConfigurationManager.CurrentUser != null;
        }        
	}
}
