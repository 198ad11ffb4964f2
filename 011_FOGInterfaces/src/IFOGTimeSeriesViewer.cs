/*
 * Declares a viewer that loads a time-series set and exposes it with its control.
 */
namespace FOG.Interfaces
{
    public interface IFOGTimeSeriesViewer
    {
        void LoadData(IFOGTimeSeriesSet tsSet);

        IFOGTimeSeriesSet CurrentData { get; }

        ITimeSerieViewerControl Viewer { get; set; }
    }
}
