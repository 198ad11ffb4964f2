/*
 * Implements a button that has the profile manager convert the selected profile element, or a
 * default one, into graphics on the page layout. The button is enabled only when the ArcMap
 * document's active view is the page layout. Any exception during conversion is reported as an
 * error that carries only the exception's message. Unlike its sibling commands, this class is not
 * sealed.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.ADF.Connection.Local;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Extension.Properties;

namespace FOG.Extension.LongitudinalProfile
{
    /// <summary>
    /// Команда вставки выбранных видов продольного профиля в макет
    /// </summary>
    [Guid("2CFF186E-6883-426c-9E1D-D7E14881D088")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.LongitudinalProfile.ConvertProfileLayoutViewToGraphicsCommand")]
    public class ConvertProfileLayoutViewToGraphicsCommand : FOGMxCommand
    {
        public ConvertProfileLayoutViewToGraphicsCommand()
        {
            ButtonType = FogButtonTypes.Button;
            BitmapName =
                "FOG.Extension.LongitudinalProfile.res.ConvertProfileLayoutViewToGraphicsCommand.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_ConvertProfileLayoutViewToGraphicsCommand";
        }

        /// <summary>
        /// Bьґџ юс°эютыхэ т ХБЃ ё юсЁрсюҐърш ёюс√Ґшщ
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                Resources.PROFILE_LAYOUT_VIEW_TO_GRAPHICS_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // The profile manager chooses between the selected element and a default one.
                Extension.ProfileManager.ConvertSelectedOrDefaultProfileElementToGraphics();
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.Message);
            }
        }

        protected override bool IsEnabled()
        {
            // Casts the host document to IMxDocument and enables the button only when its active
            // view is an IPageLayout. With the map shown in data view, the button stays disabled.
            return base.IsEnabled() && ((IMxDocument)Extension.Application.Document).ActiveView is IPageLayout;
        }
    }
}
