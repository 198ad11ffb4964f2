/*
 * Opens the interpolation of manhole top levels through the longitudinal profile dialog hosted in
 * the editor dockable window. OnClicked reads the window from the current project's structure and
 * casts its UserData to ILongitudalProfileDialog. It then shows the form returned by
 * RunCommandInterpolateTopManhole, owned by the application window. If the window is hidden, it
 * shows the no-profile message instead.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.GraphControls;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace FOG.Extension.Network.Interpolate
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.Network.TopLevelOfManholesCommand"), Guid("23da3a23-3237-4e8e-b9ba-3cecb4bf5623"), ComVisible(true)]
	public sealed class TopLevelOfManholesCommand : FOGMxCommand
	{
		public TopLevelOfManholesCommand()
		{
			base.BitmapName = "FOG.Extension.Network.Interpolate.res.TopLevelOfManholesCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "Network_TopLevelOfManholesCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.TOP_LEVEL_OF_MANHOLES_COMMAND
			});
		}
		protected override void OnClicked()
		{
            IDockableWindow dockableWindow = base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if (dockableWindow.IsVisible())
			{
                ILongitudalProfileDialog profileDialog = (ILongitudalProfileDialog)dockableWindow.UserData;
				profileDialog.RunCommandInterpolateTopManhole().Show(base.Context.ApplicationWnd);
				return;
			}
			base.Context.ShowInfoMessage(Common.Properties.Resources.NO_PROFILE);
		}
		protected override bool IsEnabled()
		{
			// The command is enabled only while an edit session on the current project is running,
			// whether or not the profile window is visible.
			return base.IsEnabled() && base.Extension.Editor.IsEditingCurrentProject;
		}
	}
}
