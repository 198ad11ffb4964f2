// Plain stand-in for the ArcMap host: the selection settings (ISelectionEnvironment) of the application.
using ESRI.ArcGIS.Carto;

namespace ArcMap
{
    /// <summary>How a new selection combines with the current one (a new selection by default).</summary>
    public class SelectionEnvironment : ISelectionEnvironment
    {
        public esriSelectionResultEnum CombinationMethod { get; set; } = esriSelectionResultEnum.esriSelectionResultNew;
    }
}
