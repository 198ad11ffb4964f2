using ESRI.ArcGIS.Display;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// A RunoffDataset is responsible for the management of the runoff site layers of a project
    /// </summary> 
    public interface IFogRunoffDataset
    {
        /// <summary>
        /// Counts storm and separate layers as well.
        /// </summary>
        int LayerCount { get; }
        int StormLayerCount { get; }
        int SeparateLayerCount { get; }

        IList<string> LayerNames { get; }

        IList<IFogSiteLayer> Layers { get; }
        IList<IFogStormSiteLayer> StormLayers { get; }
        IList<IFogSeparateSiteLayer> SeparateLayers { get; }

        /// <summary>
        /// Index into the full layer list.
        /// </summary>
        IFogSiteLayer GetLayer(int index);
        /// <summary>
        /// Index into the storm layer list, not the full list.
        /// </summary>
        IFogStormSiteLayer GetStormLayer(int index);
        /// <summary>
        /// Index into the separate layer list.
        /// </summary>
        IFogSeparateSiteLayer GetSeparateLayer(int index);
        IFogSiteLayer GetLayer(string name);

        ISymbol DefaultGraphicSymbol { get; }

        /// <summary>
        /// Sets up the layers before any of the lists above are read.
        /// </summary>
        void Setup();
    }
}
