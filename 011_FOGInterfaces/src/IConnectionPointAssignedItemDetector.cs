using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Interface that provides a possibility to detect nodes which needs more logic, 
    /// than used while selection to be detected as an item which can be assigned to the connection point.
    /// </summary>
    public interface IConnectionPointAssignedItemDetector
    {
        /// <summary>
        /// Determines if the detector is enabled and can be used. 
        /// When enabled value is true and the message is <c>null</c>. When disabled message describes the reason and is not <c>null</c> or empty.
        /// </summary>
        /// <param name="message">The message containing a detail information.</param>
        bool CanDetect(out string message);

        /// <summary>
        /// Detects nodes from the selection.
        /// </summary>
        void Detect(IGeometry selection);
    }
}
