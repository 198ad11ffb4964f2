/*
 * Describes a topology rule type through a prototype rule. Name and Type come from the prototype,
 * and with no prototype they fall back to the unspecified name and
 * FogTopologyRuleType.Unspecified. IsValid reports whether a prototype is set, and new rules are
 * clones of it.
 */
using System;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Topology.Rules {

    public class FogTopologyRuleTypeInfo : IFogTopologyRuleTypeInfo {
        #region IFogTopologyRuleTypeInfo Members

        public string Name {
            get {
                if (RulePrototype == null) {
                    return Resources.TOPOLOGY_AREA_UNSPECIFIED_NAME;
                }
                return RulePrototype.Name;
            }
        }

        public string Description { get; set; }

        public FogTopologyRuleType Type {
            get {
                if (RulePrototype == null) {
                    return FogTopologyRuleType.Unspecified;
                }
                return RulePrototype.Type;
            }
        }

        public IFogTopologyRule RulePrototype { get; set; }

        public bool IsValid {
            get {
                return RulePrototype != null;
            }
        }

        /// <summary>
        /// Requires a prototype; with RulePrototype null this throws NullReferenceException, so
        /// check IsValid first.
        /// </summary>
        public IFogTopologyRule CreateRule() {
            return RulePrototype.Clone();
        }

        #endregion
    }

}
