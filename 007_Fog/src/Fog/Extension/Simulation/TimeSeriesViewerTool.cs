/*
 * Map tool built on ResultViewerTool that shows the time series of a chosen result element. It is
 * enabled only when the currently selected time-series description is flagged for the time series
 * viewer. It overrides the base class hooks for the selection-dialog caption and for showing a
 * result. The chosen description, element id and click point are passed to the simulation result
 * manager's ShowTimeSeries.
 */
using System;
using FOG.Common;
using FOG.Project;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.ArcMapUI;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using FOG.Interaction.TableEditor;

namespace FOG.Extension.Simulation
{
    [Guid("1CAB9FBF-9DB5-494b-BD79-690C4B9253B1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.Simulation.TimeSeriesViewerTool")]
    public sealed class TimeSeriesViewerTool : ResultViewerTool
    {
        public TimeSeriesViewerTool()
            : base()
        {
            BitmapName = "FOG.Extension.Results.res.TimeSeriesViewerTool.bmp";
            ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "FOG_Extension_Simulation_TimeSeriesViewerTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     global::FOG.Extension.Properties.Resources.TIME_SERIES_VIEWER_TOOL_CAPTION,
                                     global::FOG.Extension.Properties.Resources.TIME_SERIES_VIEWER_TOOL_MESSAGE,
                                     global::FOG.Extension.Properties.Resources.TIME_SERIES_VIEWER_TOOL_TOOLTIP);
        }


        protected override bool IsEnabled()
        {
            // The base check comes first, so the project structure is read only when the base
            // class already allows the tool.
            return base.IsEnabled() && CurrentProject.Structure.SimulationTimeSeriesTypes.SelectedDescription.UseForTimeSeriesViewer;
        }

        protected override string ChooseSingleElementDialogCaption
        {
            get
            {
                // The element-selection dialog reuses the tool's own caption.
                return global::FOG.Extension.Properties.Resources.TIME_SERIES_VIEWER_TOOL_CAPTION;
            }
        }

        protected override void ShowResultInfo(IFogTimeSeriesDescription selectedDescription, string itemId, IPoint clickPoint)
        {
            // The description, item id and clicked point are forwarded unchanged; displaying the
            // series is left to the result manager.
            CurrentProject.Structure.Simulation.ResultManager.ShowTimeSeries(selectedDescription, itemId, clickPoint);
        }

    }
}
