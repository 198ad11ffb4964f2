/*
 * A window that also holds a settable time-series viewer control.
 */
namespace FOG.Interfaces
{
    public interface IFOGTimeViewerWindow : IFOGWindow
    {
        ITimeSerieViewerControl ViewerControl { get; set; }
    }
}
