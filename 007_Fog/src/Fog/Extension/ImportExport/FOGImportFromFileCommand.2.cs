/*
 * Adds a command that imports data into the current project through its simulation part, with a
 * caption chosen by project type. Import is unavailable while the project is being edited.
 * Cancellation is shown as an information message, and import/export failures as an error built
 * from the exception and its inner exception. Anything else is shown as an error with the full
 * exception text.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Commands;
using FOG.Project.ExportImport;

namespace FOG.Extension.ImportExport
{
	/// <summary>
	/// Import/Export command
	/// </summary>
	[ProgId("FOG.Extension.ImportExport.FOGImporFromFileCommand")]
	[ComVisible(true)]
	[Guid("9f5fe55b-ce55-40b5-af83-773c0dd102d7")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class FOGImportFromFileCommand : FOGMxCommand
	{
		public FOGImportFromFileCommand()
		{						
			BitmapName = "FOG.Extension.Simulation.res.FOGImporFromFileCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "FOGSimulation_FOGImporFromFileCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,				
                Resources.IMPORT_FROM_FILE_COMMAND_CAPTION);
            SetCaptionMessageTooltip(ProjectTypes.Simulation,
				Resources.IMPORT_FROM_INP_FILE_COMMAND_CAPTION);
            SetCaptionMessageTooltip(ProjectTypes.RealTime,
                Resources.IMPORT_FROM_MEX_FILE_COMMAND_CAPTION);			
		}		
		#endregion
		

		protected override void OnClicked()
		{
			try
			{
				// With no simulation part the click does nothing and shows no message.
				if (CurrentProject.Structure.Simulation != null)
				{
					CurrentProject.Structure.Simulation.Import(CurrentProject);
				}
			}
			catch (OperationAbortedException)
			{
                Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);								
			}
            catch (FogExportImportException ex)
            {
                // The two messages are joined with ". ", so an outer "Import failed" and an inner
                // "Bad header" appear as "Import failed. Bad header".
                Context.ShowErrorMessage(ex.Message + ". " + ex.InnerException.Message);
            }
			catch (Exception ex)
			{
                Context.ShowErrorMessage(ex.ToString());				
			}			
		}

        protected override bool IsEnabled()
        {
            return
                base.IsEnabled() &&
                CurrentProject.Structure.Simulation != null &&
                !Extension.Editor.IsEditingCurrentProject;
        }		
	}
}
