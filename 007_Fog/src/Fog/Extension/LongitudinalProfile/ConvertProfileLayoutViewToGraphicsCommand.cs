/*
 * Converts the selected or default profile element on the page layout into graphics by calling the
 * profile manager. The command is enabled only while the map document's active view is a page
 * layout, and any exception from the conversion is shown as an error message.
 */
using System;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class ConvertProfileLayoutViewToGraphicsCommand : FogMxCommand
    {
        protected ConvertProfileLayoutViewToGraphicsCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.ConvertProfileLayoutViewToGraphicsCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_ConvertProfileLayoutViewToGraphicsCommand";
        }


        //{region overriden methods}

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.PROFILE_LAYOUT_VIEW_TO_GRAPHICS_COMMAND
                                                           });
        }

        protected override void OnClicked()
        {
            try
            {
                // The profile manager decides which element is converted, the selected one or a
                // default.
                Extension.ProfileManager.ConvertSelectedOrDefaultProfileElementToGraphics();
            }
            catch (Exception ex)
            {
                // Only the exception's message is shown, without its stack trace.
                Context.ShowErrorMessage(ex.Message);
            }
        }


        protected override bool IsEnabled()
        {
            // The active view is a page layout only in layout view; in data view it is the map, so
            // the command stays disabled.
            return base.IsEnabled() && ((IMxDocument) Extension.Application.Document).ActiveView is IPageLayout;
        }

        //{endregion}
    }
}
