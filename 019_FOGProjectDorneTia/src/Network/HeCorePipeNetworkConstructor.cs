/*
 * Adds pipe-creation rules to the base network constructor: its own dialog, its own parameter
 * type, and field filling for each new pipe. CreatePipe treats NaN in the parameters as "not
 * given". Missing levels in the buffer become 0.0, and each status is Set when the user supplied
 * that level and Calculated otherwise. Slope and diameter are written only when given, and the
 * subclass recalculates the cross-section area last.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Network.Construction;
using FOG.Project.Network;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Network
{
    /// <summary>
    /// HystemExtran specific implementation for pipe network construction.
    /// </summary>
    public abstract class HeCorePipeNetworkConstructor : FogPipeNetworkConstructor
    {
        protected HeCorePipeNetworkConstructor(IFogExtension extension)
            : base(extension)
        {
        }

        protected override DialogResult ShowDialogForCreatePipeNetwork(INewNetworkPathSource pathSource, INewNetworkPathParameters parameters)
        {
            // The using block disposes the dialog once ShowDialog has returned its result.
            using (var dialog = new FOGHystemExtranCreateNetworkPipeDialog(CurrentProject, parameters))
            {
                return dialog.ShowDialog(CurrentProject.OwnerHWnd);
            }
        }

        protected override INewNetworkPathParameters CreateNewNetworkPathParameters()
        {
            return new NewHeNetworkPathParameters();
        }

        /// <summary>
        /// Example: FromLevel NaN with no FROM_LEVEL in the buffer gives FROM_LEVEL 0.0 and
        /// FROM_STATUS Calculated. FromLevel 12.5 gives FROM_STATUS Set, but FROM_LEVEL keeps
        /// whatever the buffer already holds, because this method never writes the parameter level
        /// itself.
        /// </summary>
        protected override void CreatePipe(IFeatureBuffer featureBuffer, IFogElement pipeElement, INewPipeParameters parameters)
        {
            bool fromLevelIsSpecified = !double.IsNaN(parameters.FromLevel);
            bool toLevelIsSpecified = !double.IsNaN(parameters.ToLevel);

            double? fromLevel = pipeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Pipes.FROM_LEVEL);
            if (!fromLevel.HasValue)
            {
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_LEVEL, 0.0);
            }

            pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_STATUS,
                                    fromLevelIsSpecified ? (short)fogMeasurementTypes.Set : (short)fogMeasurementTypes.Calculated);

            double? toLevel = pipeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Pipes.TO_LEVEL);
            if (!toLevel.HasValue)
            {
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_LEVEL, 0.0);
            }

            pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_STATUS,
                                    toLevelIsSpecified ? (short)fogMeasurementTypes.Set : (short)fogMeasurementTypes.Calculated);

            if (!double.IsNaN(parameters.Slope))
            {
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.SLOPE, parameters.Slope);
            }

            // The diameter goes to both DIAMETER and WIDTH, so WIDTH equals DIAMETER on a new pipe
            // whenever a diameter is given.
            if (!double.IsNaN(parameters.Diameter))
            {
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.DIAMETER, parameters.Diameter);
                pipeElement.SetRowValue(featureBuffer, HeStructureConstants.Pipes.WIDTH, parameters.Diameter);
            }

            // Runs last so the subclass sees a buffer whose diameter and width are already
            // written.
            RecalculateCrossSectionArea(featureBuffer, pipeElement);
        }

        protected abstract void RecalculateCrossSectionArea(IFeatureBuffer featureBuffer, IFogElement pipeElement);
    }
}
