/*
 * Keeps result layer descriptions keyed by name, ignoring case by invariant-culture rules, so
 * "Depth" and "DEPTH" are one key. Add skips null descriptions, empty names and names already
 * present without reporting it, so the first description added under a name wins. The key is the
 * name at the time of Add, and renaming a description later does not move its entry.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project
{
    internal class FogResultLayerCollection : IFogResultLayerCollection , IFogResetableResultLayerCollection
    {
        readonly Dictionary<string, IFogResultLayerInfo> m_layers = new Dictionary<string, IFogResultLayerInfo>(StringComparer.InvariantCultureIgnoreCase);

        public IEnumerable<IFogResultLayerInfo> Values
        {
            get
            {
                return m_layers.Values;
            }
        }

        public int LayersCount
        {
            get
            {
                return m_layers.Count;
            }
        }

        public bool ContainsKey(string layerName)
        {
            return m_layers.ContainsKey(layerName);
        }

        public IFogResultLayerInfo this[string layerName]
        {
            get
            {
                IFogResultLayerInfo layer;
                // A missing name gives null instead of an exception.
                if (!m_layers.TryGetValue(layerName, out layer))
                    return null;
                return layer;
            }
        }

        public void Add(IFogResultLayerInfo layerDescription)
        {
            if (layerDescription != null)
            {
                string key = layerDescription.Name;
                if (!string.IsNullOrEmpty(key) && !ContainsKey(key))
                {
                    m_layers.Add(key, layerDescription);
                }
            }
        }

        public void Clear()
        {
            m_layers.Clear();
        }
    }
}
