/*
 * Serves as the base for topology rules, holding their classes, name, type and active flag. Clone
 * is a template method: a subclass makes a fresh instance through InstantiateRuleCopy and CopyTo
 * fills it. Subclasses with extra state extend CopyTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using FOG.Project.Topology.Validators;

namespace FOG.Project.Topology.Rules
{
    public abstract class FogTopologyRule : IFogTopologyRule
    {
        protected FogTopologyRule()
        {
            // New rules start active.
            Active = true;
        }

        #region Properties

        public IFogTopologyFeatureClass[] Classes { get; set; }
        public bool Active { get; set; }
        public FogTopologyRuleType Type { get; set; }
        public string Name { get; set; }

        IEnumerable<IFogTopologyFeatureClass> IFogTopologyRule.TopologyFeatureClasses
        {
            // A null Classes value appears to interface callers as an empty sequence.
            get { return Classes ?? Enumerable.Empty<IFogTopologyFeatureClass>(); }
        }

        #endregion Properties
        
        #region Public Methods

        public IFogTopologyRule Clone()
        {
            var result = InstantiateRuleCopy();
            CopyTo(result);
            return result;
        }

        public abstract IFogTopologyRuleValidator CreateValidator(IFogElementGeometryValidator validator, IQuickIntersectionClassConstructor intersectionClassConstructor);

        #endregion Public Methods

        #region Protected Methods

        protected abstract FogTopologyRule InstantiateRuleCopy();

        protected virtual void CopyTo(FogTopologyRule copyRule)
        {
            copyRule.Active = Active;
            copyRule.Name = Name;
            copyRule.Type = Type;
            // A null Classes value stays null on the copy.
            if (Classes != null)
            {
                // The copy gets a new array holding the same class objects, so replacing entries
                // in one rule does not affect the other.
                copyRule.Classes = new IFogTopologyFeatureClass[Classes.Length];
                Array.Copy(Classes, copyRule.Classes, Classes.Length);
            }
        }

        #endregion Protected Methods
    }
}
