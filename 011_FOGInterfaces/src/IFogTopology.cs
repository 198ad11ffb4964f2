/*
 * Manages topology rules over feature classes: rules are added, removed, listed in full or per
 * feature class, and described by rule type infos. Validate checks an envelope and exposes the
 * result through Errors. FixTopologyErrors then handles all errors or a given subset, with a
 * settable active correction strategy chosen from the strategy list.
 */
using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogTopology
    {
        void AddRule(IFogTopologyRule topologyRule);
        void RemoveRule(IFogTopologyRule topologyRule);
        IEnumerable<IFogTopologyRule> AllRules { get; }
        IEnumerable<IFogTopologyRule> this[IFeatureClass featureClass] { get; }

        IEnumerable<IFogTopologyGroup> GetDefaultTopologyGroups();
        IEnumerable<IFogTopologyRuleTypeInfo> RuleTypesInfo { get; }
        IList<IFogTopologyErrorCorrectionStrategy> ErrorCorrectionStrategies { get; set; }

        void Clear();

        void Validate(IEnvelope areaToValidate);
        IFogTopologyErrors Errors { get; }

        IFogTopologyErrorCorrectionStrategy ActiveErrorCorrectionStrategy { get; set; }

        void FixTopologyErrors();
        void FixTopologyErrors(IEnumerable<IFogTopologyError> errors);

        IFogStructure Structure { get; }

        void Initialize();
    }
}
