/*
 * Drives one full EPANET run for an input file once the base Initialize has opened the toolkit. It
 * solves hydraulics period by period, can save the hydraulic file, then solves water quality the
 * same way. Finally it writes the status report and, if the options ask for them, separate
 * reaction and energy reports beside the input file. Each solver phase is opened, stepped until
 * the toolkit returns no further step, and closed, with every return code checked by
 * AssertSucceeded. A progress dialog created with the instance shows the simulated time and is
 * closed when Run ends, whether it succeeds or throws.
 */
using System;
using System.IO;
using System.IO.Compression;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Simulation;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// The Epanet general simulator.
    /// </summary>
    internal sealed class FogEpanetGeneralSimulator : FogEpanetSimulator
    {
        /// <summary>
        /// Both templates take the input file name without its extension, so net.inp yields
        /// net_energy.rpt and net_reaction.rpt.
        /// </summary>
        private const string ENERGY_REPORT_FILE_NAME_TEMPLATE = "{0}_energy.rpt";
        private const string REACTION_REPORT_FILE_NAME_TEMPLATE = "{0}_reaction.rpt";

        private readonly IFOGProgressDialogManager m_progress = new FOGProgressDialogManager();

        public FogEpanetGeneralSimulator(string inpFileName, ICalveNia project) : base(inpFileName, project) { }

        /// <summary>
        /// The base Initialize calls this after opening the toolkit, so m_options is already set.
        /// It passes the status level as an integer, parents the progress dialog to the project's
        /// owner window and fixes the bar's range at 100 steps.
        /// </summary>
        protected override void InitializeForExistingOptions()
        {
            FOGEpanetUtils.SetStatusReport((int)m_options.StatusReport);
            m_progress.Init(m_project.OwnerHWnd.Handle.ToInt32(), Properties.Resources.SIMULATION_PROGRESS_DIALOG_CAPTION);
            m_progress.MaxRange = 100;
        }

        /// <summary>
        /// The base class calls this while opening the toolkit. Normal and Full status levels send
        /// the report to the input path with an .rpt extension, so net.inp gives net.rpt; every
        /// other level yields String.Empty.
        /// </summary>
        protected override string GetReportFilePath()
        {
            if (m_options.StatusReport == FOGEpanetStatusReportLevel.Normal
                || m_options.StatusReport == FOGEpanetStatusReportLevel.Full)
            {
                return Path.ChangeExtension(m_inputFileName, "rpt");
            }
            return String.Empty;
        }

        /// <summary>
        /// Initialize must have run first, because this reads m_options. The hydraulic pass has to
        /// come before saving the .hyd file and before the quality pass, and reports are written
        /// only after both passes finish.
        /// </summary>
        public override void Run()
        {
            try
            {
                m_progress.Message = Properties.Resources.SIMULATION_INITIALIZING_MESSAGE;
                RunHydraulicSimulation();
                // Fills the bar and then rewinds it, so the quality pass starts from an empty bar.
                SetProgressMax();
                m_progress.ResetPosition();
                if (m_options.SaveHydraulic)
                {
                    m_progress.Message = Properties.Resources.SAVING_HYDRAULIC_FILE;
                    FOGEpanetUtils.SaveHydraulicFile(Path.ChangeExtension(m_inputFileName, "hyd"));
                }
                RunQualitySimulation();
                string fogCoreOutputDirectory = Path.GetDirectoryName(m_inputFileName);
                CreateSimulationReports(fogCoreOutputDirectory);
            }
            finally
            {
                m_progress.Close();
            }
        }

        private void CreateSimulationReports(string coreOutputDirectory)
        {
            // The status report goes first, using the report settings already in place. The
            // reaction and energy reports each reset those settings and redirect output to their
            // own file, so running them first would change where and what this report writes.
            CreateStatusReport();
            if (m_options.CreateReactionReport)
            {
                CreateReactionReport(coreOutputDirectory);
            }         
            if (m_options.CreateEnergyReport)
            {
                CreateEnergyReport(coreOutputDirectory);
            }            
        }

        private void CreateEnergyReport(string coreOutputDirectory)
        {
            string energyReportFileName = String.Format(
                ENERGY_REPORT_FILE_NAME_TEMPLATE,
                Path.GetFileNameWithoutExtension(m_inputFileName));
            string energyReportFilePath = Path.Combine(coreOutputDirectory, energyReportFileName);
            // Clears earlier report settings and turns status output off, so the file holds only
            // the energy section.
            FOGEpanetUtils.ResetReport();
            FOGEpanetUtils.SetStatusReport(0);
            FOGEpanetUtils.SetReport(String.Format("FILE \"{0}\"", energyReportFilePath));
            FOGEpanetUtils.SetReport("STATUS NO");
            FOGEpanetUtils.SetReport("ENERGY YES");
            FOGEpanetUtils.Report();
        }

        private void CreateReactionReport(string coreOutputDirectory)
        {
            string reactionReportFileName = String.Format(
                REACTION_REPORT_FILE_NAME_TEMPLATE,
                Path.GetFileNameWithoutExtension(m_inputFileName));
            string reactionReportFilePath = Path.Combine(coreOutputDirectory, reactionReportFileName);
            // Uses the same reset as the energy report. All links are listed, but every field
            // except reaction is switched off, along with the summary and energy sections.
            FOGEpanetUtils.ResetReport();
            FOGEpanetUtils.SetStatusReport(0);
            FOGEpanetUtils.SetReport(String.Format("FILE \"{0}\"", reactionReportFilePath));
            FOGEpanetUtils.SetReport("STATUS NO");
            FOGEpanetUtils.SetReport("LINKS ALL");
            FOGEpanetUtils.SetReport("Reaction YES");
            FOGEpanetUtils.SetReport("FLOW NO");
            FOGEpanetUtils.SetReport("VELOCITY NO");
            FOGEpanetUtils.SetReport("HEADL NO");
            FOGEpanetUtils.SetReport("SUMMARY NO");
            FOGEpanetUtils.SetReport("ENERGY NO");
            FOGEpanetUtils.Report();
        }

        private void RunHydraulicSimulation()
        {
            // Set only after OpenHyd succeeds, so the finally block closes the hydraulic solver
            // only when it was actually opened.
            bool hydraulicNeedsToBeClosed = false;
            try
            {
                AssertSucceeded(FOGEpanetUtils.OpenHyd());
                hydraulicNeedsToBeClosed = true;
                AssertSucceeded(FOGEpanetUtils.InitHyd(1));
                int currentSimulationTime = 0;
                int iterationsFlag;
                do
                {
                    // Shows the time reached by the previous RunHyd call, which is 0 on the first
                    // pass.
                    TimeSpan currentTimeSpan = TimeSpan.FromSeconds(currentSimulationTime);
                    m_progress.Message = String.Format(
                        Properties.Resources.COMPUTING_HYDRAULIC_AT_HOUR,
                        currentTimeSpan.Hours,
                        currentTimeSpan.Minutes,
                        currentTimeSpan.Seconds);
                    // The loop keeps running while NextHyd returns a positive value in
                    // iterationsFlag.
                    iterationsFlag = 0;
                    /* Solve for hydraulics at current time period */
                    AssertSucceeded(FOGEpanetUtils.RunHyd(out currentSimulationTime));
                    /* Advance to next time period */
                    AssertSucceeded(FOGEpanetUtils.NextHyd(out iterationsFlag));
                    // ResetProgressIfFull rewinds the bar once it reaches MaxRange, so runs with
                    // more than 100 periods cycle the bar instead of staying full.
                    m_progress.StepIfNotContinued();
                    ResetProgressIfFull();
                } while (iterationsFlag > 0);
            }
            finally
            {
                if (hydraulicNeedsToBeClosed)
                {
                    AssertSucceeded(FOGEpanetUtils.CloseHyd());
                }
            }
        }

        private void RunQualitySimulation()
        {
            // Mirrors the hydraulic loop: opened, initialised, stepped while NextWQ returns a
            // positive value, and closed in finally only if OpenWQ succeeded.
            bool qualityNeedsToBeClosed = false;
            try
            {
                int currentSimulationTime = 0;
                AssertSucceeded(FOGEpanetUtils.OpenWQ());
                qualityNeedsToBeClosed = true;
                AssertSucceeded(FOGEpanetUtils.InitWQ(1));
                int iterationsFlag;
                do
                {
                    TimeSpan currentTimeSpan = TimeSpan.FromSeconds(currentSimulationTime);
                    m_progress.Message = String.Format(
                        Properties.Resources.COMPUTING_WATER_QUALITY_AT_HOUR,
                        currentTimeSpan.Hours,
                        currentTimeSpan.Minutes,
                        currentTimeSpan.Seconds);
                    iterationsFlag = 0;
                    /* Solve for water quality at current time period */
                    AssertSucceeded(FOGEpanetUtils.RunWQ(out currentSimulationTime));
                    /* Advance to next time period */
                    AssertSucceeded(FOGEpanetUtils.NextWQ(out iterationsFlag));
                    m_progress.StepIfNotContinued();
                    ResetProgressIfFull();
                } while (iterationsFlag > 0);
            }
            finally
            {
                if (qualityNeedsToBeClosed)
                {
                    AssertSucceeded(FOGEpanetUtils.CloseWQ());
                }
            }
        }

        private void SetProgressMax()
        {
            // The dialog's progressor is used only if it implements IStepProgressor; otherwise the
            // method does nothing.
            ESRI.ArcGIS.esriSystem.IStepProgressor stepProgressor =
                m_progress.CancelTracker.Progressor as ESRI.ArcGIS.esriSystem.IStepProgressor;
            if (stepProgressor != null)
            {
                stepProgressor.Position = m_progress.MaxRange;
            }
        }

        /// <summary>
        /// Puts the bar back at its start whenever its position is at or past MaxRange, for example
        /// at 100 of 100; a progressor that is not an IStepProgressor is left alone.
        /// </summary>
        private void ResetProgressIfFull()
        {
            ESRI.ArcGIS.esriSystem.IStepProgressor stepProgressor =
                m_progress.CancelTracker.Progressor as ESRI.ArcGIS.esriSystem.IStepProgressor;
            if (stepProgressor != null && stepProgressor.Position >= m_progress.MaxRange)
            {
                m_progress.ResetPosition();
            }
        }
    }
}
