/*
 * Implements an abstract command that opens the simulation result manager's dialog. Its enabled
 * state depends on a "ResultsManager" entry in the project structure. The click handler instead
 * uses Simulation.ResultManager, so the handler guards against that being missing even when the
 * button is enabled.
 */
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Results
{
    /// <summary>
    /// Summary description for ResultsManagerCommand.
    /// </summary>
    public abstract class ResultsManagerCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        /// <summary>
        /// Because the class is abstract, this public constructor is callable only from derived
        /// classes.
        /// </summary>
        public ResultsManagerCommand()
        {
            this.BitmapName = "Fog.Extension.Results.res.ResultsManagerCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "FOGSimulation_ResultsManagerCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined,
                Resources.RESULTS_MANAGER_COMMAND);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            if (CurrentProject.Structure.Simulation != null
                && CurrentProject.Structure.Simulation.ResultManager != null)
            {
                // This call runs only when both Simulation and its ResultManager are non-null;
                // otherwise the click does nothing.
                CurrentProject.Structure.Simulation.ResultManager.ShowManagerDialog();
            }
        }

        protected override bool IsEnabled()
        {
            // The structure is looked up by the literal element name, which must match the name
            // the structure registers exactly.
            return base.IsEnabled() && CurrentProject.Structure["ResultsManager"] != null;
        }

        #endregion
    }
}
