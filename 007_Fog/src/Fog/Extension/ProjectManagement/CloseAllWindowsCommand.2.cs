/*
 * A command that asks the current project to close its windows. It passes a one-element UID array
 * holding the FOGLongitudinalProfile type's GUID. Any exception is swallowed, so a failed close
 * gives no message. Enabling follows the base rule unchanged.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;
using FOG.Extension.Base;

namespace FOG.Extension.ProjectManagement
{
	[Guid("1B6356CD-6243-4f6f-9850-E97F40B3FF04")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.ProjectManagement.CloseAllWindowsCommand")]
	[ComVisible(true)]
	public sealed class CloseAllWindowsCommand : FOGMxCommand
	{
		public CloseAllWindowsCommand()
			: base()
		{
			BitmapName = "FOG.Extension.ProjectManagement.res.CloseAllWindowsCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "ProjectManagement_CloseAllWindowsCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.CLOSE_ALL_WINDOWS_COMMAND);
		}

		protected override void OnClicked()
		{
			try
			{
				// The "B" format writes the GUID in braces with hyphens, the form set as the UID's
				// Value.
				string guidString = typeof(FOGLongitudinalProfile).GUID.ToString("B");

				CurrentProject.CloseAllWindows(
					new ESRI.ArcGIS.esriSystem.UID[]
					{
						new ESRI.ArcGIS.esriSystem.UIDClass
				     	{
				     		Value = guidString,
				     	}
					});

			}
			catch (Exception exp)
			{
				// Do nothing - just continue...
			}
		}

		protected override bool IsEnabled()
		{
			return base.IsEnabled();
		}
	}
}
