/*
 * Map tool that shows a time series for a result element. It is enabled only when the selected
 * time-series description is marked for use in the time series viewer. ShowResultInfo passes the
 * chosen description, item id and click point to the current project's simulation result manager.
 */
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Results
{
    public abstract class TimeSeriesViewerTool : ResultViewerTool
    {
        public TimeSeriesViewerTool()
        {
            BitmapName = "Fog.Extension.Results.res.TimeSeriesViewerTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOG_Extension_Simulation_TimeSeriesViewerTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Any, Resources.TIME_SERIES_VIEWER_TOOL_CAPTION,
                                     Resources.TIME_SERIES_VIEWER_TOOL_MESSAGE,
                                     Resources.TIME_SERIES_VIEWER_TOOL_TOOLTIP);
        }

        protected override bool IsEnabled()
        {
            // Adds the selected description's viewer flag to the base conditions, so the tool is
            // disabled for descriptions not meant for this viewer.
            return base.IsEnabled() && CurrentProject.Structure.SimulationTimeSeriesTypes.SelectedDescription.UseForTimeSeriesViewer;
        }

        protected override string ChooseSingleElementDialogCaption
        {
            get { return Resources.TIME_SERIES_VIEWER_TOOL_CAPTION; }
        }

        protected override void ShowResultInfo(IFogTimeSeriesDescription selectedDescription, string itemId, IPoint clickPoint)
        {
            CurrentProject.Structure.Simulation.ResultManager.ShowTimeSeries(selectedDescription, itemId, clickPoint);
        }
    }
}
