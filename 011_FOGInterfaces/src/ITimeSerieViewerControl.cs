/*
 * Time series viewer control with settable settings, dataset, project, parent window and current
 * time step. It raises an event when the time moment is modified and another that asks for the
 * window to close, and it exposes Reset.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
    public interface ITimeSerieViewerControl
    {
        ITSEditorControlSetting Settings { set;get; }
        IFOGTimeSeriesSet TimeSeriesDataSet { set; get; }
        long CurrentTimeStep { get; set; }

        event TimeMomentModified OnTimeMomentModified;

        event EventHandler OnWindowCloseRequested;

        ICalveNia Project { set; get; }

        IFOGTimeViewerWindow ParentWindow { set; get; }

        void Reset();
    }
}
