/*
 * Shows network statistics for the current project's network. Catchment exceptions are reported by
 * their message alone. Any other exception is shown in full through ToString, with its type and
 * stack trace.
 */
using System;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Network
{
    public abstract class NetworkStatisticsCommand : FogMxCommand
    {
        public NetworkStatisticsCommand()
        {
            BitmapName = "Fog.Extension.Network.res.NetworkStatisticsCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Network_NetworkStatisticsCommand";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.GET_NETWORK_STATISTICS_COMMAND,
                                                           });
        }


        protected override void OnClicked()
        {
            try
            {
                // This class does not override IsEnabled, so whether the command is available is
                // decided by the base command.
                CurrentProject.Structure.Network.ShowNetworkStatistics();
            }
            catch (FOG.Project.Catchment.FogCatchmentException ex)
            {
                // This catch has to come before the general one; it limits catchment errors to
                // their message text.
                Context.ShowErrorMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
