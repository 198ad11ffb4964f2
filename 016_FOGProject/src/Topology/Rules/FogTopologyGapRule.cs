/*
 * Defines the topology rule that flags gaps between areas. It carries an Area value, which starts
 * at DEFAULT_GAP_AREA and is carried over when the rule is cloned. Its validator is built with a
 * reference to this rule.
 */
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Topology.Validators;

namespace FOG.Project.Topology.Rules
{
    public class FogTopologyGapRule : FogTopologyRule, IFogTopologyGapRule
    {
        #region Constants
        
        public const double DEFAULT_GAP_AREA = 5;

        #endregion Constants

        public FogTopologyGapRule()
        {
            // Area starts from the constant, and callers may overwrite it afterwards.
            Area = DEFAULT_GAP_AREA;
            Type = FogTopologyRuleType.AREA_NO_GAPS;

            Name = Resources.TOPOLOGY_AREA_NO_GAPS_NAME;
        }
        #region Properties

        public double Area { get; set; }

        #endregion Properties

        #region Public Methods

        public override IFogTopologyRuleValidator CreateValidator(IFogElementGeometryValidator validator, IQuickIntersectionClassConstructor intersectionClassConstructor)
        {
            // The validator holds this instance rather than a copy, so later changes to Area are
            // visible to it.
            return new FogTopologyGapRuleValidator(validator, intersectionClassConstructor)
            {
                Rule = this
            };
        }

        #endregion Public Methods

        #region Protected Methods

        protected override FogTopologyRule InstantiateRuleCopy()
        {
            return new FogTopologyGapRule();
        }

        protected override void CopyTo(FogTopologyRule copyRule)
        {
            // The cast holds because Clone passes the object made by InstantiateRuleCopy, which
            // here is a FogTopologyGapRule.
            base.CopyTo(copyRule);
            ((FogTopologyGapRule) copyRule).Area = Area;
        }

        #endregion Protected Methods
    }
}
