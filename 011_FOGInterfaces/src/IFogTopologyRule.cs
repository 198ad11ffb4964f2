/*
 * A topology rule with a name, a rule type, an active flag and the feature classes it covers. It
 * creates a validator from a geometry validator and an intersection class constructor, and it can
 * be cloned.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogTopologyRule
    {
        bool Active { get; set; }
        string Name { get; }
        FogTopologyRuleType Type { get; }
        IEnumerable<IFogTopologyFeatureClass> TopologyFeatureClasses { get; }
        IFogTopologyRuleValidator CreateValidator(IFogElementGeometryValidator validator, IQuickIntersectionClassConstructor intersectionClassConstructor);

        IFogTopologyRule Clone();
    }
}
