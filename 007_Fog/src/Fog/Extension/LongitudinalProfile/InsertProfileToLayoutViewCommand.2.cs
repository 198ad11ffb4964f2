/*
 * Implements a button that mirrors the longitudinal profile into a page-layout element through the
 * extension's profile manager. The button is available only when the ArcMap document's active view
 * is the page layout. A failure of any kind is reported with one fixed resource message instead of
 * the exception text. The constructor sets the button type, icon resource, caption and command
 * name, as the other profile commands do.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.LongitudinalProfile;
using FOG.Common.CadData.Profiles;
using FOG.Project;
using FOG.Extension.Properties;
using FOG.GraphControls.Controls;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Extension.LongitudinalProfile
{
    /// <summary>
    /// Команда вставки выбранных видов продольного профиля в макет
    /// </summary>
    [Guid("67CBAA8F-50D5-4a39-B601-2DB531514FEC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.LongitudinalProfile.InsertProfileToLayoutViewCommand")]
    public sealed class InsertProfileToLayoutViewCommand : FOGMxCommand
    {
        public InsertProfileToLayoutViewCommand()
        {
            ButtonType = FogButtonTypes.Button;
            BitmapName =
                "FOG.Extension.LongitudinalProfile.res.InsertToLayoutView.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_InsertProfileToLayoutViewCommand";
        }
        
        /// <summary>
        /// Bьґџ юс°эютыхэ т ХБЃ ё юсЁрсюҐърш ёюс√Ґшщ
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                Resources.INSERT_PROFILE_TO_LAYOUT_VIEW_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // All the work of building the layout element happens in the profile manager.
                Extension.ProfileManager.MirrorProfileToLayoutElement();
            }
            catch (Exception)
            {
                // The caught exception is discarded, so every failure shows the same localized
                // message and gives no detail.
                Context.ShowErrorMessage(
                    Common.Properties.Resources.ERROR_CANT_LOAD_LP_TO_VIEW);
            }
        }

        protected override bool IsEnabled()
        {
            // The is-test yields false for any active view other than the page layout, such as the
            // map in data view, which keeps the button disabled there.
            return base.IsEnabled() && ((IMxDocument)Extension.Application.Document).ActiveView is IPageLayout;
        }
    }
}
