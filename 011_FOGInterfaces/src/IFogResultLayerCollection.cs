/*
 * Result layer infos looked up by layer name string. ContainsKey lets callers test a name before
 * using the indexer.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogResultLayerCollection
	{
		int LayersCount { get; }
        IEnumerable<IFogResultLayerInfo> Values { get; }

		bool ContainsKey(string layerName);

		IFogResultLayerInfo this[string layerName] { get; }
		
        void Add( IFogResultLayerInfo layerDesc );
	}
}
