using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// General labelling page "Layers": which feature layers of the project show their labels
    /// (the layer's DisplayAnnotation). The page edits a copy; Apply writes it to the layers.
    /// </summary>
    internal sealed class FOGHystemExtranGeneralLabellingLayerSettings : FogSettings
    {
        /// <summary>Label display per layer name, as read from the layers</summary>
        private readonly Dictionary<string, bool> m_showLabels = new Dictionary<string, bool>();
        /// <summary>The page's list, null while no page is open</summary>
        private CheckedListBox m_dirtyList;

        public FOGHystemExtranGeneralLabellingLayerSettings(ICalveNia project)
            : base(project.ConfigurationManager.Extension)
        {
            this.Name = "Layers";
        }

        /// <summary>Name of settings to be displayed in GUI</summary>
        public override string DisplayName
        {
            get { return Properties.Resources.SETTINGS_LAYERS; }
        }

        /// <summary>The valid feature layers of the current project, in structure order</summary>
        private IEnumerable<IGeoFeatureLayer> FeatureLayers
        {
            get
            {
                return from element in this.Extension.ProjectRepository.CurrentProject.Structure.Elements
                       let geoFeatureLayer = ((IFogDataLayerSet)element).ESRIFeatureLayer as IGeoFeatureLayer
                       where ((IFogDataLayerSet)element).IsFeatureLayer && geoFeatureLayer != null && geoFeatureLayer.Valid
                       select geoFeatureLayer;
            }
        }

        /// <summary>Reads the label display of each layer</summary>
        public override void Initialize()
        {
            m_showLabels.Clear();
            foreach (IGeoFeatureLayer featureLayer in FeatureLayers)
            {
                m_showLabels[featureLayer.Name] = featureLayer.DisplayAnnotation;
            }
        }

        /// <summary>One check box per layer</summary>
        protected override Control CreateControl()
        {
            m_dirtyList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (KeyValuePair<string, bool> layer in m_showLabels)
            {
                m_dirtyList.Items.Add(layer.Key, layer.Value);
            }
            return m_dirtyList;
        }

        /// <summary>
        /// Copies the page's checks back and sets DisplayAnnotation of the layers whose check
        /// changed; the map is redrawn when any did.
        /// </summary>
        public override void Apply()
        {
            if (m_dirtyList != null)
            {
                for (int i = 0; i < m_dirtyList.Items.Count; i++)
                {
                    m_showLabels[(string)m_dirtyList.Items[i]] = m_dirtyList.GetItemChecked(i);
                }
                m_dirtyList = null;
            }

            bool changed = false;
            foreach (IGeoFeatureLayer featureLayer in FeatureLayers)
            {
                bool showLabels;
                if (m_showLabels.TryGetValue(featureLayer.Name, out showLabels) && featureLayer.DisplayAnnotation != showLabels)
                {
                    featureLayer.DisplayAnnotation = showLabels;
                    changed = true;
                }
            }
            if (changed)
            {
                ApplicationContext.Current.ActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
            }
            base.Apply();
        }
    }
}
