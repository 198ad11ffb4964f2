/*
 * Adds a toolbar command that opens the project's data transfer dialog when clicked. It is
 * available only when the project has a simulation part and is not being edited. A cancel raised
 * from the dialog is shown as a warning, and any other failure as an error with its full exception
 * text.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Extension;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.Commands;

namespace FOG.Extension.ImportExport
{
	/// <summary>
	/// Import/Export command
	/// </summary>
	[ProgId("FOG.Extension.ImportExport.DataTransferCommand")]
	[ComVisible(true)]
	[Guid("d04a8e89-4665-4073-85f5-7b1b767707e8")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class DataTransferCommand : FOGMxCommand
	{
		public DataTransferCommand()
		{						
			BitmapName = "FOG.Extension.Simulation.res.DataTransferCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Base_DataTransferCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,				
                Resources.DATA_TRANSFER_COMMAND_CAPTION);
		}
		#endregion		

		protected override void OnClicked()
		{
			try
			{                			
				// The data transferer owns the dialog; the command only opens it and handles what
				// it throws.
				CurrentProject.DataTransferer.ShowDataTransferDialog();				
			}			
			catch (UserCanceledException)
			{
                Context.ShowWarningMessage(FOG.Common.Properties.Resources.USER_CANCELED);
				return;
			}
			catch (Exception e)
			{
                Context.ShowErrorMessage(e.ToString());
			}
		}

        protected override bool IsEnabled()
        {
            return base.IsEnabled() &&
                   CurrentProject.Structure.Simulation != null &&
                   !Extension.Editor.IsEditingCurrentProject;
        }
	}
}
