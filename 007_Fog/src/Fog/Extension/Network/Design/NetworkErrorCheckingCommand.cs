/*
 * Runs error checking over the whole network of the current project so that its objects get their
 * error marks. A click goes straight to the network's PerformErrorChecking with no confirmation
 * and no error handling of its own.
 */
using FOG.Extension.Network;
using Fog.Extension.Properties;
using Fog.Extension.Impl;
using FOG.Interfaces;

namespace Fog.Extension.Network.Design
{
    /// <summary>
    /// Команда автоматического проставления признаков ошибчности для всех объектов сети.
    /// </summary>
    public abstract class NetworkErrorCheckingCommand : FogMxCommand
    {
        #region -==================ИНИЦИАЛИЗАЦИЯ===================-

        /// <summary>
        /// Создает новую команду.
        /// </summary>
        public NetworkErrorCheckingCommand()
        {
            BitmapName = "Fog.Extension.Network.Design.res.NetworkErrorCheckingCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_NetworkErrorCheckingCommand";
        }

        #endregion

        #region -==================МЕТОДЫ===================-

        /// <summary>
        /// Callback
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // Only one resource string is passed here, whereas the other design commands pass
            // caption, tooltip and message separately.
            SetCaptionMessageTooltip(ProjectTypes.Any, Resources.NETWORK_ERROR_CHECKING_COMMAND);
        }

        /// <summary>
        /// Callback
        /// </summary>
        protected override void OnClicked()
        {
            CurrentProject.Structure.Network.PerformErrorChecking();
        }

        #endregion
    }
}
