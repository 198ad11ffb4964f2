using ESRI.ArcGIS.esriSystem;

namespace FOG.Interfaces
{
    public interface ITrackCancelProvider
    {
        /// <summary>
        /// Cancel tracker that long operations should check.
        /// </summary>
        ITrackCancel GetCancelTracker();
    }
}
