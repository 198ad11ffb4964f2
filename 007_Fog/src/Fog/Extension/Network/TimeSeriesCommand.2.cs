/*
 * Command whose action depends on the project type. For SWMM projects it opens the time series
 * editor; for every other type it opens the simulation result manager's time series viewer.
 * Captions are registered per project type. IsEnabled accepts HystemExtran projects directly, and
 * others only when a time series element with an ESRI feature class exists.
 */
using System;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Runtime.InteropServices;
using FOGMx = FOG.Common.SpatialUtils;

using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.ADF;


namespace FOG.Extension.Network
{
    /// <summary>
    /// FOGCommand for TimeSeriesVisualizer
    /// </summary>
    [ComVisible(true)]
    [Guid("688841DF-D869-451a-A0F6-84F35219A7ED")]
    [ProgId("FOG.Extension.Network.TimeSeriesEditorCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TimeSeriesCommand : FOGMxCommand
    {
        #region class constructor

        public TimeSeriesCommand()
            : base()
        {
            base.BitmapName = "FOG.Extension.Network.res.TimeSeriesEditor.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Network_TimeSeriesEditorCommand";
        }

        #endregion

        public override void ResetCaptionMessageTooltip()
        {
            // Three caption sets are registered: one for SWMM, one for any project type, and one
            // for HystemExtran projects.
            base.SetCaptionMessageTooltip(ProjectTypes.SWMM,
                                          new string[] {Resources.TIME_SERIES_COMMAND});
            base.SetCaptionMessageTooltip(ProjectTypes.Any,
                                           new string[] { Resources.TIME_SERIES_VIEWER_COMMAND_CAPTION });
            base.SetHystemExtranCaptionMessageTooltip(new string[] { Resources.HE_VIEWER });
        }


        protected override void OnClicked()
        {
            // Only SWMM uses the editor; every other type, HystemExtran included, goes to the
            // result viewer.
            if (CurrentProject.ProjectType == ProjectTypes.SWMM)
                CurrentProject.Structure.TimeSeriesSet.Editor.ShowWindow(true);
            else
                CurrentProject.Structure.Simulation.ResultManager.OpenTimeSeriesViewer();
        }

        protected override bool IsEnabled()
        {
            // && binds tighter than ||, so this reads: base && (HystemExtran || (element exists &&
            // it has a feature class)). A project that is not HystemExtran and has the element but
            // a null ESRIFeatureClass is therefore disabled.
            return base.IsEnabled() && (IsCurrentProjectHystemExtran ||
                CurrentProject.Structure[StructureConstants.TimeSeries.ELEMENT_NAME] != null &&
                CurrentProject.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].ESRIFeatureClass != null);
        }
    }
}
