/*
 * Keeps result layers grouped by the EPANET result type they were added under, and shows callers
 * only the layers whose type shares a flag with CurrentDataTypes. Add files a layer into its
 * type's group. LayersCount, Values, ContainsKey and the indexer all read through
 * CurrentLayersCollection, which merges the matching groups into a cached view. Adding a new layer
 * or changing CurrentDataTypes clears that cache, so the next read rebuilds it.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Collections.Generic;
    using ESRI.ArcGIS.Carto;
    using FOG.Common;
    using FOG.Interfaces;

    internal class EpanetResultLayerCollection : IFogResultLayerCollection
    {
        /// <summary>
        /// Merged view of the selected groups; null marks it stale, so CurrentLayersCollection
        /// rebuilds it on the next read.
        /// </summary>
        private LayerByNameCollection m_currentLayerCollection;
        private EpanetResultLayerType m_currentLayerTypes;

        /// <summary>
        /// One name-keyed group per exact type value passed to Add, so a combined flag value gets
        /// its own group.
        /// </summary>
        private readonly Dictionary<EpanetResultLayerType, LayerByNameCollection> m_layersCollectionByType = new Dictionary<EpanetResultLayerType, LayerByNameCollection>();

        public EpanetResultLayerCollection()
        {
            // Statistics and current-data layers are selected at the start, and assigning through
            // the setter leaves the cache null.
            CurrentDataTypes = EpanetResultLayerType.StatisticsWithTable | EpanetResultLayerType.CurrentDataWithoutTable;
        }

        public void Add(IFogResultLayerInfo layerDescription, EpanetResultLayerType dataType)
        {
            if (layerDescription != null)
            {
                LayerByNameCollection layerCollection;
                if (!m_layersCollectionByType.TryGetValue(dataType, out layerCollection))
                {
                    layerCollection = new LayerByNameCollection();
                    m_layersCollectionByType.Add(dataType, layerCollection);
                }

                string layerName = layerDescription.Name;
                // Unnamed layers and names already in this type's group are skipped, so the first
                // layer added under a name is the one kept.
                if (!string.IsNullOrEmpty(layerName) &&
                    !layerCollection.ContainsKey(layerName))
                {
                    layerCollection.Add(layerName, layerDescription);
                    // The new layer may belong to a selected type, so the merged view must be
                    // rebuilt.
                    m_currentLayerCollection = null;
                }
            }
        }

        public EpanetResultLayerType CurrentDataTypes
        {
            get
            {
                return m_currentLayerTypes;
            }
            set
            {
                // Only a real change drops the cache; assigning the same flags keeps it.
                if (m_currentLayerTypes != value)
                {
                    m_currentLayerTypes = value;
                    m_currentLayerCollection = null;
                }
            }
        }

        private LayerByNameCollection CurrentLayersCollection
        {
            get
            {
                // An empty view is also rebuilt, so when no group matches the selected flags the
                // merge runs again on every read.
                if (m_currentLayerCollection == null ||
                    m_currentLayerCollection.Count == 0)
                {
                    m_currentLayerCollection = new LayerByNameCollection();
                    foreach (EpanetResultLayerType k in m_layersCollectionByType.Keys)
                    {
                        // A group is included when its type shares at least one flag bit with the
                        // selection; with the default selection, a group added as
                        // StatisticsWithTable is merged in.
                        if ((k & m_currentLayerTypes) > 0)
                        {
                            foreach (var kvp in m_layersCollectionByType[k])
                            {
                                m_currentLayerCollection.Add(kvp.Key, kvp.Value);
                            }
                        }
                    }
                }
                return m_currentLayerCollection;
            }
        }

        public int LayersCount
        {
            get
            {
                return CurrentLayersCollection.Count;
            }
        }

        public IEnumerable<IFogResultLayerInfo> Values
        {
            get
            {
                return CurrentLayersCollection.Values;
            }
        }

        public bool ContainsKey(string layerName)
        {
            return CurrentLayersCollection.ContainsKey(layerName);
        }

        public IFogResultLayerInfo this[string layerName]
        {
            get
            {
                IFogResultLayerInfo layerInfo;
                // A name outside the selected groups yields null rather than an exception.
                if (!CurrentLayersCollection.TryGetValue(layerName, out layerInfo))
                {
                    return null;
                }
                return layerInfo;
            }
        }

        public void Add(IFogResultLayerInfo layerDesc)
        {
            // This overload always throws, so layers can only enter through the overload that
            // takes a result type.
            throw new System.NotSupportedException();
        }
    }
}
