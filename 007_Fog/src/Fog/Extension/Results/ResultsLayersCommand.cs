/*
 * Implements an abstract command that opens the simulation result manager's layer dialog. It is
 * enabled only when simulation results already exist. The click handler repeats the null checks on
 * the simulation and its result manager but does not re-check that results exist.
 */
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Results
{
    /// <summary>
    /// Summary description for ResultsLayersCommand.
    /// </summary>
    public abstract class ResultsLayersCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        protected ResultsLayersCommand()
        {
            this.BitmapName = "Fog.Extension.Results.res.ResultsLayersCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "FOGSimulation_ResultsLayersCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined,
                Resources.RESULTS_LAYERS_COMMAND);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            if (CurrentProject.Structure.Simulation != null
                && CurrentProject.Structure.Simulation.ResultManager != null)
            {
                // This call is skipped silently when the simulation or its result manager is
                // missing.
                CurrentProject.Structure.Simulation.ResultManager.ShowLayerManagerDialog();
            }
        }

        protected override bool IsEnabled()
        {
            // The checks run left to right, so SimulationResultExists is read only on a non-null
            // result manager.
            return base.IsEnabled() && this.CurrentProject.Structure.Simulation != null &&
                this.CurrentProject.Structure.Simulation.ResultManager != null &&
                this.CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists;
        }

        #endregion
    }
}
