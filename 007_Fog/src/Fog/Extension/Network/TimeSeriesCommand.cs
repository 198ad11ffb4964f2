/*
 * Provides a command whose action depends on the project type: storm projects open the time-series
 * editor window, and all others open the simulation time-series viewer. Captions are set per
 * project type, with a separate HystemExtran caption. The command is enabled for HystemExtran
 * projects, or when the time-series element and its feature class both exist.
 */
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

        protected override void OnClicked()
        {
            if (CurrentProject.ProjectType == ProjectTypes.Storm)
                CurrentProject.Structure.TimeSeriesSet.Editor.ShowWindow(true);
            else
                CurrentProject.Structure.Simulation.ResultManager.OpenTimeSeriesViewer();
        }

        protected override bool IsEnabled()
        {
            // && binds tighter than ||, so a HystemExtran project alone enables the command.
            // Otherwise both the element and its feature class must be non-null, and the indexer
            // is called twice.
            return base.IsEnabled() && (IsCurrentProjectHystemExtran ||
                CurrentProject.Structure[StructureConstants.TimeSeries.ELEMENT_NAME] != null &&
                CurrentProject.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].ESRIFeatureClass != null);
        }
    }
}
