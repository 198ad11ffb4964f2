/*
 * Zooms the map to the current longitudinal section, but only while the longitudinal profile
 * editor window exists and is visible. IsEnabled gates the button on the same window checks and on
 * a non-null profile manager. OnClicked repeats the window check, then shows one of three
 * messages: no data when the manager throws NoCurrentProfileException, a notice that the window is
 * invisible, or the text of any other exception.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.GraphControls;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
namespace FOG.Extension.LongitudinalProfile
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.LongitudinalProfile.ZoomToProfileCommand"), Guid("DA3A4F98-3757-4aaa-8B40-9E00164CA26B"), ComVisible(true)]
	public sealed class ZoomToProfileCommand : FOGMxCommand
	{
		public ZoomToProfileCommand()
		{
			base.BitmapName = "FOG.Extension.LongitudinalProfile.res.ZoomToProfile.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "LongitudinalProfile_ZoomToProfileCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.ZOOM_TO_PROFILE_COMMAND
			});
		}
		protected override void OnClicked()
		{
			try
			{
								// The null check guards the window reference; IsEnabled calls
								// IsVisible behind the same check.
								if (base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow!=null && base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow.IsVisible())
				{
					try
					{
						// A missing current profile is reported as information by the inner catch,
						// not as an error; any other failure falls through to the outer handler.
						base.Extension.ProfileManager.ZoomMapToCurrentLongitudinalSection();
					}
					catch (NoCurrentProfileException)
					{
						base.Context.ShowInfoMessage(Common.Properties.Resources.NO_DATA_IN_LP);
					}
				}
				else
				{
					base.Context.ShowInfoMessage(Resources.LP_WINDOW_IS_INVISIBLE);
				}
			}
			catch (Exception e)
			{
				base.Context.ShowErrorMessage(e.Message);
			}
		}
		protected override bool IsEnabled()
		{
			return base.IsEnabled() && base.Extension.ProfileManager != null && base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow != null && base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow.IsVisible();
		}
	}
}
