using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Hands the series of the current Extran result to a dynamic layer: the water levels to a
    /// layer of the manholes, the flows (l/s) to a layer of the pipes, by the IDs of the features.
    /// </summary>
    public sealed class He7DynamicResultLayerConstructor : FogDynamicResultLayerConstructor
    {
        public override void AddDynamicDataToResultLayer(IDynamicResultLayer dynamicResultLayer)
        {
            var layer = dynamicResultLayer as IPresetDataDynamicResultLayer;
            He7ExtranResults results = ((He7ResultManager)Structure.Simulation.ResultManager).Results;
            if (layer == null || results == null)
            {
                return;
            }
            string featureClassName = dynamicResultLayer.LayerInfo.FeatureClassName;
            Dictionary<string, IDictionary<long, float>> series =
                featureClassName == StructureConstants.Manholes.ELEMENT_NAME ? results.ManholeWaterLevels :
                featureClassName == StructureConstants.Pipes.ELEMENT_NAME ? results.PipeFlows : null;
            if (series == null)
            {
                return;
            }
            foreach (KeyValuePair<string, IDictionary<long, float>> feature in series)
            {
                layer.AddFeatureResults(feature.Key, feature.Value);
            }
        }
    }
}
