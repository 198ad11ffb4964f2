/*
 * Defines the topology rule that flags overlapping areas. It adds no state beyond its base, so
 * cloning only needs a fresh instance and relies on the base CopyTo for the rest.
 */
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Topology.Validators;

namespace FOG.Project.Topology.Rules
{
    public class FogTopologyOverlapRule : FogTopologyRule, IFogTopologyOverlapRule
    {
        public FogTopologyOverlapRule()
        {
            Type = FogTopologyRuleType.AREA_NO_OVERLAP;
            Name = Resources.TOPOLOGY_AREA_NO_OVERLAP_NAME;
        }

        #region Public Methods

        public override IFogTopologyRuleValidator CreateValidator(IFogElementGeometryValidator validator, IQuickIntersectionClassConstructor intersectionClassConstructor)
        {
            // The validator keeps a reference to this rule instance.
            return new FogTopologyOverlapRuleValidator(validator, intersectionClassConstructor)
            {
                Rule = this
            };
        }

        #endregion Public Methods

        #region Protected Methods

        protected override FogTopologyRule InstantiateRuleCopy()
        {
            // The fresh rule already has its Type and Name from the constructor, and CopyTo then
            // overwrites them with this rule's values.
            return new FogTopologyOverlapRule();
        }

        #endregion Protected Methods
    }
}
