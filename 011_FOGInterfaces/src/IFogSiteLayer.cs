using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
    /// <summary>
    /// A Site Layer represents a group of site areas within the CalveNia that are discriminated by their usage (area of residential usage e.g.)
    /// </summary> 
    public interface IFogSiteLayer
    {
        string Name { get; }
        /// <summary>
        /// Layer kind, such as storm or separate.
        /// </summary>
        SiteLayerType LayerType { get; }
        IFogElement Element { get; }
        ISymbol GraphicSymbol { get; }
    }
}
