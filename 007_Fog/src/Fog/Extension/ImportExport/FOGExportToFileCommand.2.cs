/*
 * Adds a command that exports the current project through its simulation part, with a caption
 * chosen by project type. Cancellation is shown as an information message and validation problems
 * as a warning with only their message. Any other failure is shown as an error with the full
 * exception text.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.ExportImport;
using FOG.Project.Commands;

namespace FOG.Extension.ImportExport
{
	/// <summary>
	/// Import/Export command
	/// </summary>
	[ProgId("FOG.Extension.ImportExport.FOGExportToFileCommand")]
	[ComVisible(true)]
	[Guid("22a2b360-f37c-4fb6-93f2-de94840411df")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class FOGExportToFileCommand : FOGMxCommand
	{
		public FOGExportToFileCommand()
		{						
			BitmapName = "FOG.Extension.Simulation.res.FOGExportToFileCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "FOGSimulation_FOGExportToFileCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			// ProjectTypes.Unknown gets a generic caption, while Simulation and RealTime projects
			// each get their own export caption.
			SetCaptionMessageTooltip(ProjectTypes.Unknown,				
                Resources.EXPORT_TO_FILE_COMMAND);
            SetCaptionMessageTooltip(ProjectTypes.Simulation,
                Resources.EXPORT_TO_INP_FILE_COMMAND_CAPTION);
            SetCaptionMessageTooltip(ProjectTypes.RealTime,
                Resources.EXPORT_TO_MEX_FILE_COMMAND_CAPTION);
		}
		#endregion
		

		protected override void OnClicked()
		{
			try
			{
				// Without a simulation part the click does nothing and no message is shown.
				if (CurrentProject.Structure.Simulation != null)
				{
					CurrentProject.Structure.Simulation.Export(CurrentProject);
				}
			}
			catch (OperationAbortedException)
			{
				Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);								
			}
			catch (FogValidationException ex)
			{
				Context.ShowWarningMessage(ex.Message);
			}
			catch (Exception ex)
			{
                Context.ShowErrorMessage(ex.ToString());				
			}			
		}

        protected override bool IsEnabled()
        {
            // Export does not depend on the edit session, so unlike import it stays available
            // while the project is being edited.
            return base.IsEnabled() &&
                CurrentProject.Structure.Simulation != null;
        }
		
	}
}
