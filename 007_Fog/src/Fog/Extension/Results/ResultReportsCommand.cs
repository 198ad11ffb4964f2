/*
 * Adds a command that lets the user pick result reports and then runs each chosen one. It is
 * offered for any project type except comparison projects. It also needs the simulation to have
 * results and a reports manager.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Results
{
    /// <summary>    
    /// Command for showing selection dialog and making reports
    /// </summary>
    [ProgId("FOG.Extension.Results.ResultReportsCommand"), ComVisible(true), Guid("10CDD1D3-6DCE-4b48-8852-A98140926F50"), ClassInterface(ClassInterfaceType.None)]
    public sealed class ResultReportsCommand : FOGMxCommand
    {
        public ResultReportsCommand()
		{
			BitmapName = "FOG.Extension.Results.res.ResultReportsCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "FOGResults_ResultReportsCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.RESULT_REPORT_COMMAND);						
			SetHystemExtranCaptionMessageTooltip(new string[] {""});
		}
		#endregion

        /// <summary>
        ///  Make report
        /// </summary>
		protected override void OnClicked()
        {
            // Each link of the chain is null-checked before the next is used, so a project without
            // a simulation, result manager or reports manager ignores the click.
            if (CurrentProject.Structure.Simulation != null &&
                CurrentProject.Structure.Simulation.ResultManager != null &&
                CurrentProject.Structure.Simulation.ResultManager.ResultReportsManager != null)
            {
                // The reports manager makes the selection. The returned reports are executed one
                // after another in list order, and an empty list runs nothing.
                IList<IFOGResultReport> reports = CurrentProject.Structure.Simulation.ResultManager.ResultReportsManager.SelectReportsToMake();
                foreach (IFOGResultReport report in reports)
                {
                    report.Execute();
                }
            }
		}

        /// <summary>
        ///  Checks whether command enbled
        /// </summary>
        protected override bool IsEnabled()
		{
            // Comparison projects are excluded first. The remaining tests follow the path from
            // simulation to existing results to reports manager.
            return
                base.IsEnabled()
                    && CurrentProject.ProjectType != ProjectTypes.Comparison
                    && CurrentProject.Structure.Simulation != null
                    && CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists
                    && CurrentProject.Structure.Simulation.ResultManager.ResultReportsManager != null;
		}        
    }
}
