/*
 * Options for automatically assigning site data: which site layers and which representation points
 * layer to use, and where a site sits relative to its feature.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic {
    public class HeCoreAutomaticSiteAssigningOptions : AutomaticAssigningOptions, IHeCoreAutomaticSiteAssigningOptions {
        public bool SelectedSiteData { get; set; }
        public SiteLayerListType SiteLayerListType { get; set; }
        public IList<IFogSiteLayer> SiteLayers { get; set; }
        public IFeatureLayer RepresentationPointsLayer { get; set; }
        public SiteFeatureRelativePosition RelativePosition { get; set; }

        public override bool BreakEachRunoffSourceConnectionsOfScope {
            // Same rule as for catchments, but keyed to SelectedSiteData; e.g.
            // RemoveExistingConnections true, SelectedConnectionPoints false gives true whatever
            // SelectedSiteData is.
            get { return RemoveExistingConnections && (!SelectedConnectionPoints || SelectedSiteData); }
        }
    }
}
