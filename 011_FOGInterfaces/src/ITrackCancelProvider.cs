using ESRI.ArcGIS.esriSystem;

namespace FOG.Interfaces
{
    public interface ITrackCancelProvider
    {
        /// <summary>
        /// Cancel tracker that long operations should check.
        /// </summary>
        ITrackCancel GetCancelTracker();

        /// <summary>
        /// Creates a new cancel tracker bound to this provider.
        /// </summary>
        ITrackCancel CreateCancelTracker();
    }
}
