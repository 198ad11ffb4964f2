using FOG.Interfaces;
using Fog.Extension.Properties;
using Fog.Extension.Impl;

namespace Fog.Extension.Network
{
    public abstract class TimeSeriesCommand : FogMxCommand
    {
        protected TimeSeriesCommand()
        {
            BitmapName = "Fog.Extension.Network.res.TimeSeriesEditor.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Network_TimeSeriesEditorCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Storm, Resources.TIME_SERIES_COMMAND);
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.TIME_SERIES_VIEWER_COMMAND_CAPTION);
            SetHystemExtranCaptionMessageTooltip(Resources.HE_VIEWER);
        }
    }
}
