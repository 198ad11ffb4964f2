/*
 * Pairs a geodatabase feature class with an editable flag and provides static helpers for display
 * names. A name comes from the first valid feature layer in the current default map that shows the
 * class. Failing that, it comes from the class's dataset name, and otherwise it is empty. Empty is
 * a shared instance that has no feature class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Topology {

    public class FogTopologyFeatureClass : IFogTopologyFeatureClass {
        /// <summary>
        /// One shared instance whose properties can be set, so a change made through any holder is
        /// seen by every other holder.
        /// </summary>
        public static readonly IFogTopologyFeatureClass Empty = new FogTopologyFeatureClass();

        public static string GetFeatureClassName(IFogTopologyFeatureClass topologyFeatureClass) {
            if (topologyFeatureClass != null) {
                IFeatureClass featureClass = topologyFeatureClass.FeatureClass;
                return (GetFeatureClassName(featureClass));
            }
            return (string.Empty);
        }

        /// <summary>
        /// Scans the default map's feature layers and skips invalid ones and ones without a class.
        /// The first layer whose class matches under GdbUtils.Equals supplies the name, so when two
        /// layers show the class, the earlier one wins. A class that is not an IDataset and has no
        /// layer gives an empty string.
        /// </summary>
        public static string GetFeatureClassName(IFeatureClass featureClass) {
            if (featureClass != null) {
                IEnumerable<IFeatureLayer> mapFeatureLayers =
                        ApplicationContext.Current.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer)
                                          .OfType<IFeatureLayer>()
                                          .Where(layer => layer.Valid && layer.FeatureClass != null);

                IFeatureLayer featureLayer =
                        mapFeatureLayers.FirstOrDefault(layer => GdbUtils.Equals(layer.FeatureClass, featureClass));

                if (featureLayer != null) {
                    return (featureLayer.Name);
                }

                var dataset = featureClass as IDataset;
                if (dataset != null) {
                    return dataset.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Skips null entries and joins the rest with the current UI culture's list separator. For
        /// example, where that separator is ";", two classes named Roads and Parcels give
        /// "Roads;Parcels". A name that resolves to empty is still joined, leaving adjacent
        /// separators, and an empty or null input gives an empty string.
        /// </summary>
        public static string GetFeatureClassNamesAsList(IEnumerable<IFogTopologyFeatureClass> topologyFeatureClasses) {
            if (topologyFeatureClasses != null) {
                string[] fcNames =
                        topologyFeatureClasses.Where(
                                topologyFeatureClass => (topologyFeatureClass != null)).Select(
                                        topologyFeatureClass => GetFeatureClassName(topologyFeatureClass)).ToArray();
                if (fcNames.Length > 0) {
                    return (String.Join(CultureInfo.CurrentUICulture.TextInfo.ListSeparator, fcNames));
                }
            }
            return (string.Empty);
        }

        #region Implementation of IFogTopologyFeatureClass

        public IFeatureClass FeatureClass { get; set; }

        public bool IsEditable { get; set; }

        #endregion
    }

}
