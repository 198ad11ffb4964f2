/*
 * Represents one project data set, a table or a feature class, as an element of the project
 * structure, adding project-level behaviour to the FogDataLayerSet base. It reaches its project
 * and application through the owning structure and finds its ArcMap feature layer by searching the
 * default map on each access rather than caching it, so selection counts and refreshes act on
 * whatever layer is currently in the map. The layer definition is created once on demand, while
 * object group and site-layer data are looked up in the structure by InternalName on every read.
 * The application context made in the constructor is dropped in Destroy.
 */
using System;
using System.Diagnostics;
using System.Linq;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.ProjectManagement;
using FOG.Project.Structure.Core;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using ESRI.ArcGIS.SystemUI;

namespace FOG.Project.Structure
{
    [DebuggerStepThrough]
    [DebuggerDisplay("Name: {DBName} | {IsFeatureClass ? ESRISpatialReference.Name : \"Table\"}")]
    internal sealed class FogElement : FogDataLayerSet, IFogElement
    {
        /// <summary>
        /// Falls back to a ProjectElementTableInitializer when no initializer is given.
        /// </summary>
        public FogElement(FogDbSetDefinitionContext elementDefinitionContext, IFogStructure structure)
            : this(elementDefinitionContext, structure, new ProjectElementTableInitializer())
        {

        }

        public FogElement(FogDbSetDefinitionContext elementDefinitionContext, IFogStructure structure,
            IFogDataLayerInitializer initializer)
            : base(elementDefinitionContext, structure, initializer)
        {
            // This context, wrapping the structure's application, is how FindFeatureLayer and the
            // Refresh overloads reach the default map.
            m_appContext = new ApplicationContext(structure.Application);
        }

        /// <summary>
        /// Called by the base class to build the fields collection from the element description's
        /// field list.
        /// </summary>
        protected override IDbSetFields CreateFieldsCollection()
        {
            return new FogFields(this, m_elementDescription.Fields);
        }

        /// <summary>
        /// Drops the application context before the base teardown; map-related members such as
        /// ESRIFeatureLayer and Refresh must not be used afterwards.
        /// </summary>
        public override void Destroy()
        {
            m_appContext = null;
            base.Destroy();
        }

        private ApplicationContext m_appContext;

        public ICalveNia Project
        {
            get
            {
                return Structure.Project;
            }
        }

        public IApplication Application
        {
            get
            {
                return Structure.Application;
            }
        }

        public IFogStructure Structure
        {
            get
            {
                return (IFogStructure)base.DbContext;
            }
        }

        public IFogFields Fields
        {
            get
            {
                return (IFogFields)base.AbstractFields;
            }
        }

        public string Prefix
        {
            get
            {
                // Collection-type elements prefer the project metadata prefix and fall back to the
                // definition's; every other type prefers its own definition prefix and falls back
                // to the project's. The result is null only when both are null.
                if (ClassType == ObjectClassType.VWSCollections)
                {
                    return Structure.Project.Metadata.Prefix ?? Definition.Prefix;
                }
                
                return Definition.Prefix ?? Structure.Project.Metadata.Prefix;
            }
        }

        private FogPublicElementDefinition Definition
        {
            get
            {
                return (FogPublicElementDefinition)(base.Definition);
            }
        }

        public ObjectClassType ClassType
        {
            get
            {
                return Definition.ClassType;
            }
        }

        public bool IsAllowGroupEditing
        {
            get
            {
                return Definition.IsAllowGroupEditing;
            }
        }

        public bool IsExternal
        {
            get
            {
                return Definition.IsExternal;
            }
            set
            {
                Definition.IsExternal = value;
            }
        }

        public override IFeatureLayer ESRIFeatureLayer
        {
            get
            {
                // Null for tables and for feature classes without a layer name or geometry type;
                // otherwise the map is searched anew on every read.
                return IsFeatureClass && IsFeatureLayer ? FindFeatureLayer() : null;
            }
        }

        private IFeatureLayer FindFeatureLayer()
        {
            // Candidates are valid feature layers in the default map whose feature class matches
            // this element's, as judged by GdbUtils.Equals.
            var layers = m_appContext.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer)
                .OfType<IFeatureLayer>()
                .Where(layer => layer.Valid && layer.FeatureClass != null)
                .Where(layer => GdbUtils.Equals(ESRIFeatureClass, layer.FeatureClass));
            using (var enumerator = layers.GetEnumerator())
            {
                // The first candidate is kept as the fallback; the loop returns the first later
                // candidate named LayerName, else the fallback. With layers X, Y, Y and LayerName
                // Y, the second layer is returned; with X alone, X is returned.
                if (enumerator.MoveNext())
                {
                    var featureLayer = enumerator.Current; //ensure at least one layer obtained
                    while (enumerator.MoveNext())
                    {
                        // string.Equals here is an ordinal, case-sensitive comparison.
                        if (!string.Equals(enumerator.Current.Name, LayerName))
                        {
                            continue;
                        }
                        return enumerator.Current;
                    }
                    return featureLayer;
                }
            }
            return null;
        }


        public override bool IsFeatureLayer
        {
            get
            {
                // Requires both a non-empty layer name and a non-null geometry type; this gates
                // the layer search in ESRIFeatureLayer.
                return !string.IsNullOrEmpty(LayerName) && (GeometryType != GeometryType.Null);
            }
        }

        public bool IsExistSelection
        {
            get
            {
                return SelectedFeatureCount > 0;
            }
        }

        public int SelectedFeatureCount
        {
            get
            {
                // Counts zero when no layer is found, so IsExistSelection is false for tables and
                // for elements not loaded in the map.
                IFeatureLayer featureLayer = ESRIFeatureLayer;
                if (featureLayer != null)
                {
                    return CartoUtils.GetSelectedFeatureCount((IFeatureLayer)featureLayer);
                }
                return 0;
            }
        }



        public void Refresh()
        {
            // All three Refresh overloads do nothing when the element has no layer in the map.
            IFeatureLayer featureLayer = ESRIFeatureLayer;
            if (featureLayer != null)
            {
                m_appContext.DefaultMapContext.Refresh(featureLayer);
            }
        }

        public void Refresh(bool withSelection)
        {
            IFeatureLayer featureLayer = ESRIFeatureLayer;
            if (featureLayer != null)
            {
                m_appContext.DefaultMapContext.Refresh(featureLayer, withSelection);
            }
        }

        public void Refresh(esriViewDrawPhase type)
        {
            IFeatureLayer featureLayer = ESRIFeatureLayer;
            if (featureLayer != null)
            {
                m_appContext.DefaultMapContext.Refresh(featureLayer, type);
            }
        }

        public IFogLayerDefinition LayerDefinition
        {
            get
            {
                // Created on first read around this element and reused afterwards.
                if (m_layerDefinition == null)
                {
                    m_layerDefinition = new FogLayerDefinition(this);
                }
                return m_layerDefinition;
            }
        }

        private IFogLayerDefinition m_layerDefinition;

        public IFogObjectGroup FogObjectGroup
        {
            get
            {
                // Looked up by InternalName on every read, not cached.
                return Structure.ObjectGroupFactory.GetGroup(InternalName);
            }
        }

        public bool IsSiteLayer
        {
            get
            {
                return SiteLayer != null;
            }
        }

        public IFogSiteLayer SiteLayer
        {
            get
            {
               // Null when the runoff dataset has no layer for this InternalName, which is what
               // IsSiteLayer tests.
               return Structure.RunoffDataset.GetLayer(InternalName);
            }
        }

        public SiteLayerType SiteLayerType
        {
            get
            {
                var siteLayer = SiteLayer;
                // Unknown marks elements that are not site layers.
                return siteLayer == null ? SiteLayerType.Unknown : siteLayer.LayerType;
            }
        }
    }

}
