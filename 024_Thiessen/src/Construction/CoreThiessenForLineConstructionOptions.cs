using Thiessen.CoreGeometry;
using Thiessen.Definition;
using Thiessen.Utilities;
using Thiessen.Construction.Components;
using Thiessen.Topology;
using FOG.Interfaces;

namespace Thiessen.Construction
{
    public class CoreThiessenForLineConstructionOptions : SimplifiedThiessenForLineConstructionOptions, IThiessenForLineConstructionOptions
    {
        #region IThiessenForLineConstructionOptions Members

        public IUserCancelValidator UserCancelValidator { get; set; }
        public IThiessenProgressBar AuxiliaryProgressBar { get; set; }

        public override void AssignFrom(ISimplifiedThiessenForLineConstructionOptions otherOptions)
        {
            // The cast runs before anything is copied, so an argument that is not this same
            // options type throws InvalidCastException and leaves this instance unchanged.
            var options = (CoreThiessenForLineConstructionOptions)otherOptions;
            base.AssignFrom(otherOptions);
            UserCancelValidator = options.UserCancelValidator;
            AuxiliaryProgressBar = options.AuxiliaryProgressBar;
        }

        public override void InitializeMissingItemsWithDefaults()
        {
            if (UserCancelValidator == null)
            {
                // The same dummy type is used for both members, so it works as a cancel validator
                // as well as a progress bar.
                UserCancelValidator = new DummyThiessenProgressBar();
            }
            if (AuxiliaryProgressBar == null)
            {
                AuxiliaryProgressBar = new DummyThiessenProgressBar();
            }
        }

        #endregion
    }
}
