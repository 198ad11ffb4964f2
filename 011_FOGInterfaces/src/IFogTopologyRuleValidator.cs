/*
 * Validates one rule within a settable current extent and collects the results in Errors.
 * EstimateRequiredStepsCount gives a step count alongside the progress dialog.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogTopologyRuleValidator
    {
        IEnvelope CurrentExtent { get; set; }
        IFogTopologyErrors Errors { get; }
        IFogProgressBar ProgressDialog { get; set; }
        IFogTopologyRule Rule { get; set; }

        void Validate();
        int EstimateRequiredStepsCount();
    }
}
