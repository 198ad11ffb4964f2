/*
 * Mirrors the current profile into an element of the page layout through the profile manager. It
 * is enabled only when the document's active view is a page layout, and a failure shows a fixed
 * error message.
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
    public abstract class InsertProfileToLayoutViewCommand : FogMxCommand
    {
        protected InsertProfileToLayoutViewCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.InsertToLayoutView.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_InsertProfileToLayoutViewCommand";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.INSERT_PROFILE_TO_LAYOUT_VIEW_COMMAND,
                                                           });
        }


        protected override void OnClicked()
        {
            try
            {
                // Whatever exception occurs, the user sees the fixed ERROR_CANT_LOAD_LP_TO_VIEW
                // text, not the exception's own message.
                Extension.ProfileManager.MirrorProfileToLayoutElement();
            }
            catch (Exception)
            {
                Context.ShowErrorMessage(FOG.Common.Properties.Resources.ERROR_CANT_LOAD_LP_TO_VIEW);
            }
        }

        protected override bool IsEnabled()
        {
            // Casts the ArcMap document to IMxDocument and requires its active view to be the page
            // layout, so the command is off in data view.
            return base.IsEnabled() &&
                ((IMxDocument) Extension.Application.Document).ActiveView is IPageLayout;
        }
    }
}
