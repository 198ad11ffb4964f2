using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.TemporaryLayers
{
    /// <summary>
    /// Collects features found by a check in temporary layers, one per element, kept in a scratch
    /// workspace; Apply shows the layers that got features in a group layer of the map.
    /// </summary>
    public sealed class TemporaryFeatureLayerManager : IDisposable
    {
        private const string ID_FIELD_NAME = "ID";

        private readonly ApplicationContext m_context;
        private readonly IFogStructure m_structure;
        private readonly string m_groupLayerName;
        private readonly List<TemporaryFeatureLayerInfo> m_layers = new List<TemporaryFeatureLayerInfo>();
        private IWorkspace m_workspace;

        public TemporaryFeatureLayerManager(ApplicationContext context, IFogStructure structure, string groupLayerName)
        {
            m_context = context;
            m_structure = structure;
            m_groupLayerName = groupLayerName;
        }

        /// <summary>
        /// A temporary layer with the geometry and spatial reference of the element.
        /// </summary>
        public TemporaryFeatureLayerInfo CreateFeatureLayerInfo(IFogElement element)
        {
            if (m_workspace == null)
            {
                m_workspace = WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory().CreateNewScratchWorkspace();
            }
            IFeatureClass featureClass = GdbUtils.CreateFeatureClass(m_workspace, element.DBName + "_" + m_layers.Count,
                                                                     element.ESRIFeatureClass.ShapeType, element.ESRISpatialReference);
            GdbUtils.CreateAndAddField((ITable)featureClass, ID_FIELD_NAME, ID_FIELD_NAME, esriFieldType.esriFieldTypeString, 50, "", false);
            var info = new TemporaryFeatureLayerInfo(element.LayerName ?? element.InternalName, featureClass);
            m_layers.Add(info);
            return info;
        }

        /// <summary>
        /// Adds a group layer with the temporary layers holding features to the map.
        /// </summary>
        public void Apply()
        {
            IGroupLayer group = null;
            foreach (TemporaryFeatureLayerInfo info in m_layers)
            {
                if (info.FeatureCount == 0)
                {
                    continue;
                }
                if (group == null)
                {
                    group = CartoUtils.CreateGroupLayer(m_groupLayerName, true, true);
                }
                group.Add(CartoUtils.CreateFeatureLayer(info.Name, info.FeatureClass));
            }
            if (group != null)
            {
                m_context.FocusMap.AddLayer(group);
                m_context.DefaultMapContext.Refresh();
            }
        }

        public void Dispose()
        {
            m_layers.Clear();
        }

        /// <summary>
        /// One temporary layer: the features added keep the ID of the feature they stand for.
        /// </summary>
        public sealed class TemporaryFeatureLayerInfo : IDisposable
        {
            internal TemporaryFeatureLayerInfo(string name, IFeatureClass featureClass)
            {
                Name = name;
                FeatureClass = featureClass;
            }

            public string Name { get; private set; }

            public IFeatureClass FeatureClass { get; private set; }

            public int FeatureCount { get; private set; }

            public void AddFeature(string id, IGeometry shape)
            {
                IFeature feature = FeatureClass.CreateFeature();
                feature.Shape = shape;
                feature.set_Value(FeatureClass.FindField(ID_FIELD_NAME), id);
                feature.Store();
                FeatureCount++;
            }

            public void Dispose()
            {
            }
        }
    }
}
