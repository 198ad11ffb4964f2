/*
 * Extends the simplified task definition with a required boundary and a line-construction view of
 * the options. Validate runs the base checks first and then rejects a missing boundary.
 */
namespace Thiessen.Construction {
    using System;

    public class CoreEngineThiessenTaskDefinition : SimplifiedThiessenTaskDefinition, IEngineThiessenTaskDefinition {
        #region Implementation of IEngineThiessenTaskDefinition

        public new IThiessenForLineConstructionOptions Options {
            // The getter casts, so it throws InvalidCastException if the base options hold some
            // other type.
            get { return (IThiessenForLineConstructionOptions)base.Options; }
            set { base.Options = value; }
        }

        public IThiessenBoundary Boundary { get; set; }

        public override void Validate() {
            base.Validate();
            if (Boundary == null) {
                throw new Exception("Boundary is not specified");
            }
        }

        #endregion
    }
}
