/*
 * Extends the simplified line construction options with two progress bars and with calculation and
 * output spatial references, and copies or defaults these extra settings.
 */
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Definition
{
    public class ExtendedThiessenForLineConstructionOptions : SimplifiedThiessenForLineConstructionOptions
    {
        public IThiessenProgressBar ProgressDialogManager { get; set; }

        public IThiessenProgressBar AuxiliaryProgressBar { get; set; }

        public IEngineSpatialReference CalculationSpatialReference { get; set; }

        public IEngineSpatialReference OutputSpatialReference { get; set; }

        public override void AssignFrom(ISimplifiedThiessenForLineConstructionOptions otherOptions)
        {
            // The cast runs before base.AssignFrom, so options of any other type throw
            // InvalidCastException before anything is copied.
            var other = (ExtendedThiessenForLineConstructionOptions)otherOptions;

            base.AssignFrom(otherOptions);
            ProgressDialogManager = other.ProgressDialogManager;
            CalculationSpatialReference = other.CalculationSpatialReference;
            OutputSpatialReference = other.OutputSpatialReference;
            AuxiliaryProgressBar = other.AuxiliaryProgressBar;
        }

        /// <summary>
        /// Only the two progress bars are filled, with DummyThiessenProgressBar instances. The
        /// spatial references stay as set, possibly null, and the base method is not called.
        /// </summary>
        public override void InitializeMissingItemsWithDefaults()
        {
            if (ProgressDialogManager == null)
            {
                ProgressDialogManager = new DummyThiessenProgressBar();
            }

            if (AuxiliaryProgressBar == null)
            {
                AuxiliaryProgressBar = new DummyThiessenProgressBar();
            }
        }
    }
}
