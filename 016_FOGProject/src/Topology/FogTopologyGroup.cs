/*
 * Holds a named group of feature classes in two settable properties that are not checked.
 */
using System.Collections;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Topology {

    public class FogTopologyGroup : IFogTopologyGroup {
        #region IFogTopologyGroup Members

        public string Name { get; set; }

        public IEnumerable<IFeatureClass> Classes { get; set; }
        #endregion
    }
}
