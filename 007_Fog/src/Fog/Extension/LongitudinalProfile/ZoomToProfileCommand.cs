/*
 * Zooms the map to the longitudinal section currently shown in the profile editor window. The
 * constructor sets the bitmap resource, the caption and tooltip, and the command name. IsEnabled
 * keeps the command available only when the profile manager exists and the editor dockable window
 * exists and is visible. OnClicked checks the window again before asking the profile manager to
 * zoom.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;
using Fog.Extension.Properties;
using Fog.Extension.Impl;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class ZoomToProfileCommand : FogMxCommand
    {
        protected ZoomToProfileCommand()
        {
            BitmapName = "Fog.Extension.LongitudinalProfile.res.ZoomToProfile.bmp";
            // ResetCaptionMessageTooltip is public and overridden, so calling it again later
            // restores the same caption, message and tooltip text.
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_ZoomToProfileCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     Resources.ZOOM_TO_PROFILE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                IDockableWindow longitudalDocWindow = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;

                // IsEnabled is evaluated separately from the click, so the window is checked again
                // here; a null or hidden window produces an info message instead of a zoom.
                if (longitudalDocWindow != null && longitudalDocWindow.IsVisible()  )
                {
                    try
                    {
                        Extension.ProfileManager.ZoomMapToCurrentLongitudinalSection();
                    }
                    catch (NoCurrentProfileException)
                    {
                        // A missing current profile is reported as information, not as an error;
                        // any other failure reaches the outer catch, which shows only the
                        // exception message.
                        Context.ShowInfoMessage(FOG.Common.Properties.Resources.NO_DATA_IN_LP);    
                    }
                }
                else
                {
                    Context.ShowInfoMessage(Resources.LP_WINDOW_IS_INVISIBLE);
                }
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.Message);
            }
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() && Extension.ProfileManager != null &&
                   CurrentProject.Structure.LongitudinalSections.EditorDockableWindow != null &&
                   CurrentProject.Structure.LongitudinalSections.EditorDockableWindow.IsVisible();
        }
    }
}
