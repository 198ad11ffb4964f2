/*
 * Adds a command that opens the result manager's layer manager dialog. It is enabled only when the
 * project has a simulation part whose result manager reports existing simulation results.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;

using FOG.Extension.Properties;

namespace FOG.Extension.Simulation
{
	/// <summary>	
	/// Command for opening dialog for the table in MXD document with results
	/// </summary>
	[ProgId("FOG.Extension.Simulation.ResultsLayersCommand"), ComVisible(true), Guid("F1FB3FA5-75B5-4dff-99C8-414B9EC036D3"), ClassInterface(ClassInterfaceType.None)]
	public sealed class ResultsLayersCommand : FOGMxCommand
	{
		public ResultsLayersCommand()
		{
			BitmapName = "FOG.Extension.Results.res.ResultsLayersCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();

			m_commandName = "FOGSimulation_ResultsLayersCommand";
		}


		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.RESULTS_LAYERS_COMMAND);			
		}
	#endregion


		/// <summary>
		/// Shows manager dialog window
		/// </summary>
		protected override void OnClicked()
		{			
			// The click path null-checks the simulation and result manager itself rather than
			// relying on the enabled state. It does nothing when either is missing.
			if (CurrentProject.Structure.Simulation != null &&
				CurrentProject.Structure.Simulation.ResultManager != null)
			{								
				CurrentProject.Structure.Simulation.ResultManager.ShowLayerManagerDialog();
			}
		}

        /// <summary>
        /// Checks whether command enbled
        /// </summary>		
        protected override bool IsEnabled()
        {
            // Until the result manager reports existing results, the command stays disabled.
            return
                base.IsEnabled() &&
                CurrentProject.Structure.Simulation != null &&
                CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists;
        }
	}
}
