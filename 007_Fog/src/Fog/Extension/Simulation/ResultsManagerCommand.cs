/*
 * Adds a command that opens the result manager's main dialog. Its enabled check looks for a
 * structure element named "ResultsManager". Its click path goes through the simulation part and
 * its result manager, and does nothing if either is missing.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;

using FOG.Extension.Properties;

namespace FOG.Extension.Simulation
{
	/// <summary>	
	/// Command for creation of the table in MXD document with results
	/// </summary>
	[ProgId("FOG.Extension.Simulation.ResultsManagerCommand"), ComVisible(true), Guid("0431CB7A-EAF6-4812-B5C2-25258407E9EF"), ClassInterface(ClassInterfaceType.None)]
	public sealed class ResultsManagerCommand : FOGMxCommand
	{
		public ResultsManagerCommand()
		{
			BitmapName = "FOG.Extension.Results.res.ResultsManagerCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "FOGSimulation_ResultsManagerCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.RESULTS_MANAGER_COMMAND);			
		}
		#endregion

		protected override void OnClicked()
		{
			if (CurrentProject.Structure.Simulation != null &&
				CurrentProject.Structure.Simulation.ResultManager != null)
			{				
				CurrentProject.Structure.Simulation.ResultManager.ShowManagerDialog();
			}
		}

        /// <summary>
        /// Checks whether command enbled
        /// </summary>
        protected override bool IsEnabled()
        {
            // Enabling depends only on the ResultsManager structure element, not on the simulation
            // or on existing results. The command can therefore be enabled when no simulation
            // results exist.
            return base.IsEnabled() &&
                CurrentProject.Structure["ResultsManager"] != null;
        }               
	}
}
