/*
 * Runs EPANET hydraulic and water-quality simulations for a project and brings their results back
 * onto the map. It also handles importing and exporting EPANET input files. A settings dialog
 * starts a run; closing it with OK calls Run. Run exports the project to an input file and drives
 * a fire-flow or general simulator over that file. It then imports the binary results and makes
 * the chosen result layers visible. The static Decimals table holds per-result-type precision that
 * ReadDecimals fills from the simulation row and that any instance or caller can read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports;
using FOG.Project.FOG4Epanet.Results;
using FOG.Project.FOG4Epanet.Simulation;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Results;

namespace FOG.Project.FOG4Epanet {
	internal sealed class EpanetSimulation : FogSimulation {

		/// <summary>
		/// Maps the engine's numeric error codes to localized message text from the resources; it
		/// is filled once in the constructor.
		/// </summary>
		private readonly Dictionary<int, String> m_errorMessages = new Dictionary<int, String>();
		/// <summary>
		/// Static, so the precision read by ReadDecimals is shared across every simulation instance
		/// until the next call overwrites it.
		/// </summary>
		public static readonly IDictionary<fogEpanetResultType, Int32> Decimals = new Dictionary<fogEpanetResultType, Int32>();

		/// <summary>
		/// The result manager is created and initialized first, so ImportResult and the layer and
		/// report managers are ready before any run.
		/// </summary>
		public EpanetSimulation(ICalveNia project) : base(project) {
			ResultManager = new EpanetResultManager(project);
			((EpanetResultManager)ResultManager).InitializeResultManager();
			m_errorMessages.Add(101, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_INSUFFICIENT_MEMORY);
			m_errorMessages.Add(102, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_NO_NETWORK_DATA_TO_PROCESS);
			m_errorMessages.Add(103, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_HYDRAULICS_SOLVER_NOT_INITIALIZED);
			m_errorMessages.Add(104, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_NO_HYDRAULIC_RESULTS_AVAILABLE);
			m_errorMessages.Add(105, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_WATER_QUALITY_SOLVER_NOT_INITIALIZED);
			m_errorMessages.Add(106, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_NO_RESULTS_TO_REPORT_ON);
			m_errorMessages.Add(110, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_SOLVE_HYDRAULIC_EQUATIONS);
			m_errorMessages.Add(120, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_SOLVE_WQ_TRANSPORT_EQUATIONS);
			m_errorMessages.Add(200, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_ONE_OR_MORE_ERRORS_IN_INPUT_FILE);
			m_errorMessages.Add(202, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_ILLEGAL_NUMERIC_VALUE_IN_FUNCTION_CALL);
			m_errorMessages.Add(203, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_UNDEFINED_NODE_IN_FUNCTION_CALL);
			m_errorMessages.Add(204, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_UNDEFINED_LINK_IN_FUNCTION_CALL);
			m_errorMessages.Add(205, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_UNDEFINED_TIME_PATTERN_IN_FUNCTION_CALL);
			m_errorMessages.Add(207, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_ATTEMPT_MADE_TO_CONTROL_A_CHECK_VALVE);
			m_errorMessages.Add(223, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_NOT_ENOUGH_NODES_IN_NETWORK);
			m_errorMessages.Add(224, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_NO_TANKS_OR_RESERVOIRS_IN_NETWORK);
			m_errorMessages.Add(240, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_UNDEFINED_SOURCE_IN_FUNCTION_CALL);
			m_errorMessages.Add(241, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_UNDEFINED_CONTROL_STATEMENT_IN_FUNCTION_CALL);
			m_errorMessages.Add(250, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_FUNCTION_ARGUMENT_HAS_INVALID_FORMAT);
			m_errorMessages.Add(251, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_ILLEGAL_PARAMETER_CODE_IN_FUNCTION_CALL);
			m_errorMessages.Add(301, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_IDENTICAL_FILE_NAMES);
			m_errorMessages.Add(302, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_OPEN_INPUT_FILE);
			m_errorMessages.Add(303, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_OPEN_REPORT_FILE);
			m_errorMessages.Add(304, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_OPEN_BINARY_OUTPUT_FILE);
			m_errorMessages.Add(305, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_OPEN_HYDRAULICS_FILE);
			m_errorMessages.Add(306, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_INVALID_HYDRAULICS_FILE);
			m_errorMessages.Add(307, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_READ_HYDRAULICS_FILE);
			m_errorMessages.Add(308, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_SAVE_RESULTS_TO_FILE);
			m_errorMessages.Add(309, FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CANNOT_WRITE_REPORT_TO_FILE);
		}

		/// <summary>
		/// Set to null by RaiseStartSimulationEvent and then recreated by Run. It stays null if a
		/// run has not started yet.
		/// </summary>
		public EpanetSimulationResults Results { get; set; }

		/// <summary>
		/// A null or missing precision column yields 0 decimals. Friction factor, setting and
		/// status are always stored as -1 and are never read from the row.
		/// </summary>
		public static void ReadDecimals(IRowBuffer simulationRow, IFogElement simulationElement) {
			Decimals[fogEpanetResultType.NodeDemand] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.DEMAND_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.NodeTotalHead] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.HEAD_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.NodePressure] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.PRESSURE_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.NodeQuality] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.NODE_QUALITY_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.LinkFlow] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.FLOW_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.LinkVelocity] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.VELOCITY_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.LinkUnitHeadloss] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.UNIT_HEAD_LOSS_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.LinkReactionRate] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.REACTION_RATE_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.LinkQuality] = simulationElement.GetNullableRowValue<int>(simulationRow, EpanetStructureConstants.Simulation.LINK_QUALITY_DECIMALS) ?? 0;
			Decimals[fogEpanetResultType.LinkFrictionFactor] = -1;
			Decimals[fogEpanetResultType.LinkSetting] = -1;
			Decimals[fogEpanetResultType.LinkStatus] = -1;
		}

		/// <summary>
		/// Only one settings dialog is kept open: an existing one is brought to front instead of
		/// opening a second. The close handler is attached only to a newly created dialog, so it
		/// fires once per dialog.
		/// </summary>
		public override void StartSimulation(ICalveNia project, int simulationType) {
			try {
				EpanetSimulationSettingsDialog simulationDialog = CommonUtils.FindOpenedForms<EpanetSimulationSettingsDialog>().FirstOrDefault();
				if(simulationDialog != null) {
					simulationDialog.Activate();
				} else {
					simulationDialog = new EpanetSimulationSettingsDialog(project);
					simulationDialog.FormClosed += OnSimulationDialogClosed;
					simulationDialog.Show(m_appContext.ApplicationWnd);
				}
			} catch(Exception ex) {
				m_appContext.ShowErrorMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Any close other than OK, including the window close button or Cancel, ends here without
		/// running anything.
		/// </summary>
		private void OnSimulationDialogClosed(object sender, FormClosedEventArgs e) {
			try {
				var simulationForm = sender as EpanetSimulationSettingsDialog;
				if((simulationForm == null) || (simulationForm.DialogResult != DialogResult.OK)) {
					return;
				}
				FOGEpanetSimulationOptions simulationOptions = simulationForm.SimulationOptions;
				String simulationFile = simulationForm.FullPath;
				Run(simulationFile, simulationOptions);
			} catch(Exception ex) {
				m_appContext.ShowErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// An empty or null path returns before any event is raised, so listeners never see a start
		/// without a finish.
		/// </summary>
		public void Run(String inpFileName, FOGEpanetSimulationOptions options) {
			if(String.IsNullOrEmpty(inpFileName)) {
				return;
			}
			// Must come before Results is recreated, because the override clears Results.
			// Reversing these two lines would leave Results null and skip ApplySimulationResults.
			RaiseStartSimulationEvent();
			Results = new EpanetSimulationResults(m_project);
			Results.Clear();
			ExportProjectToSimulationFile(inpFileName, options);
			// Lets pending window messages, such as repaints after the dialog closed, run before
			// the long simulation blocks the UI thread.
			Application.DoEvents();
			try {
				try {
					PerformSimulation(inpFileName, options);
					if((Results != null) && Results.IsGeneratedWithWarnings) {
						m_appContext.ShowWarningMessage(Resources.WARNINGS_HAPPEN_DURING_CALCULATION);
					}
				} finally {
					m_appContext.ActivateApplicationWindow();
					if(MustShowStatusReport(options)) {
						String statusFile = GetStatusReportFilePath(inpFileName);
						((EpanetResultReportsManager)ResultManager.ResultReportsManager).ShowReportFileInNotepad(statusFile);
					}
				}
				RaiseFinishSimulationEvent();
				ApplySimulationResults(inpFileName);
			} catch(EpanetEngineException eEx) {
				m_appContext.ShowErrorMessage(eEx.Message);
			} catch(Exception ex) {
				m_appContext.ShowErrorMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Only the roughness factor is passed on as an export option. The false flag differs from
		/// the true used by the user-driven Export below.
		/// </summary>
		private void ExportProjectToSimulationFile(String inpFileName,
			FOGEpanetSimulationOptions options) {
			var exportOptions = new Dictionary<String, Double>() {
				{ "RoughnessFactor", options.RoughnessFactor }
			};
			new EpanetInpFileUtils(exportOptions, m_project).Export(inpFileName, false);
		}

		/// <summary>
		/// With null options the type falls back to single period. Fire flow uses its own
		/// simulator; every other type uses the general one.
		/// </summary>
		private void PerformSimulation(String inpFileName, FOGEpanetSimulationOptions options) {
			FOGEpanetSimulationType simulationType = FOGEpanetSimulationType.SinglePeriod;
			if(options != null) {
				simulationType = options.SimulationType;
			}
			FogEpanetSimulator controller;
			if(simulationType == FOGEpanetSimulationType.FireFlow) {
				controller = new FOGEpanetFireFlowSimulator(inpFileName, m_project);
			} else {
				controller = new FogEpanetGeneralSimulator(inpFileName, m_project);
			}
			try {
				controller.Initialize(options);
				controller.Run();
				Results.IsGeneratedWithWarnings = controller.IsWarningGenerated;
				Results.ShowCurrentTabularData = options.ShowCurrentTabularData;
				Results.ShowStatisticsTabularData = options.ShowStatisticsTabularData;
				Results.SimulationType = options.SimulationType;
			} finally {
				controller.Dispose();
			}
		}

		/// <summary>
		/// The report is shown only when all of these hold: the run is not fire flow, the user
		/// asked to open it, and the report level is Normal or Full. For example, a single-period
		/// run with OpenStatusReport set but any other level shows nothing.
		/// </summary>
		private bool MustShowStatusReport(FOGEpanetSimulationOptions simulationSettings) {
			if((simulationSettings != null) && (simulationSettings.SimulationType != FOGEpanetSimulationType.FireFlow)
				&& simulationSettings.OpenStatusReport) {
				if((simulationSettings.StatusReport == FOGEpanetStatusReportLevel.Normal) ||
					(simulationSettings.StatusReport == FOGEpanetStatusReportLevel.Full)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The report sits beside the input file with the extension swapped, e.g. net.inp gives
		/// net.rpt.
		/// </summary>
		private String GetStatusReportFilePath(String simulationFile) {
			return Path.ChangeExtension(simulationFile, "rpt");
		}

		/// <summary>
		/// Clearing first means handlers of the start event cannot see results from the previous
		/// run.
		/// </summary>
		protected override void RaiseStartSimulationEvent() {
			Results = null;
			base.RaiseStartSimulationEvent();
		}

		/// <summary>
		/// The result file name comes from the input path: net.inp gives net.frb for a fire-flow
		/// run and net.out otherwise.
		/// </summary>
		private void ApplySimulationResults(String inpFilePath) {
			if(Results == null) {
				return;
			}
			String resFile = Path.ChangeExtension(inpFilePath,
				Results.SimulationType == FOGEpanetSimulationType.FireFlow ?
				"frb" :
				"out");
			IResultsImportOperationSummary result = ResultManager.ImportResult(
				resFile, new ResultImportOptions() { LoadResultsImmediately = true });
			// Info or error text is shown only when the summary says a message is required. A
			// result that is neither successful nor a failure shows nothing.
			if(!result.IsNoMessageRequired) {
				if(result.IsSuccessful) {
					m_appContext.ShowInfoMessage(result.MessageToPublish);
				} else if(result.IsFailure) {
					m_appContext.ShowErrorMessage(result.MessageToPublish);
				}
			}
			// Lets the message box and import changes repaint before the layers are reworked.
			Application.DoEvents();
			var epanetLayerManager = (EpanetResultLayerManager)ResultManager.ResultLayerManager;
			// The layer manager is synchronized with the table of contents before visibility is
			// set. CreateLayers runs last so it sees the final visibility flags.
			epanetLayerManager.SynchronizeWithTOC();
			if(Results.SimulationType == FOGEpanetSimulationType.FireFlow) {
				SetNodeFireFlowLayerVisible(epanetLayerManager);
			} else {
				int nodeLayer;
				int linkLayer;
				GetAutoLoadedLayer(out nodeLayer, out linkLayer);
				// Node and link layers come from the project's auto-load settings. Fire-flow runs
				// instead show only the fire-flow demand layer.
				SetNodeLayerVisible(nodeLayer, epanetLayerManager);
				SetPipeLayerVisible(linkLayer, epanetLayerManager);
				SetExtraLayersVisible(epanetLayerManager);
			}
			epanetLayerManager.CreateLayers();
		}

		private static void SetNodeFireFlowLayerVisible(EpanetResultLayerManager epanetLayerManager) {
			SetLayerVisible(epanetLayerManager.GetNodeFireFlowResultLayer(fogEpanetResultType.NodeDemand), true);
		}

		/// <summary>
		/// Codes 1–4 select demand, pressure, total head or quality at the current time step. Any
		/// other value, such as the 0 returned when no simulation row exists, leaves the layer
		/// null, and nothing is made visible.
		/// </summary>
		private static void SetNodeLayerVisible(int nodeLayer, EpanetResultLayerManager epanetLayerManager) {
			IFogResultLayerInfo resultLayerInfo = null;
			switch(nodeLayer) {
			case 1:
				resultLayerInfo = epanetLayerManager.GetNodeResultLayer(
					fogEpanetResultType.NodeDemand, fogEpanetStatisticParameters.Current);
				break;
			case 2:
				resultLayerInfo = epanetLayerManager.GetNodeResultLayer(
					fogEpanetResultType.NodePressure, fogEpanetStatisticParameters.Current);
				break;
			case 3:
				resultLayerInfo = epanetLayerManager.GetNodeResultLayer(
					fogEpanetResultType.NodeTotalHead, fogEpanetStatisticParameters.Current);
				break;
			case 4:
				resultLayerInfo = epanetLayerManager.GetNodeResultLayer(
					fogEpanetResultType.NodeQuality, fogEpanetStatisticParameters.Current);
				break;
			}
			SetLayerVisible(resultLayerInfo, true);
		}

		/// <summary>
		/// Codes 1–5 select flow, velocity, unit headloss, reaction rate or quality. Other codes
		/// make no link layer visible.
		/// </summary>
		private static void SetPipeLayerVisible(int linkLayer, EpanetResultLayerManager epanetLayerManager) {
			IFogResultLayerInfo resultLayerInfo = null;
			switch(linkLayer) {
			case 1:
				resultLayerInfo = epanetLayerManager.GetLinkResultLayer(
					fogEpanetResultType.LinkFlow, fogEpanetStatisticParameters.Current);
				break;
			case 2:
				resultLayerInfo = epanetLayerManager.GetLinkResultLayer(
					fogEpanetResultType.LinkVelocity, fogEpanetStatisticParameters.Current);
				break;
			case 3:
				resultLayerInfo = epanetLayerManager.GetLinkResultLayer(
					fogEpanetResultType.LinkUnitHeadloss, fogEpanetStatisticParameters.Current);
				break;
			case 4:
				resultLayerInfo = epanetLayerManager.GetLinkResultLayer(
					fogEpanetResultType.LinkReactionRate, fogEpanetStatisticParameters.Current);
				break;
			case 5:
				resultLayerInfo = epanetLayerManager.GetLinkResultLayer(
					fogEpanetResultType.LinkQuality, fogEpanetStatisticParameters.Current);
				break;
			}
			SetLayerVisible(resultLayerInfo, true);
		}

		/// <summary>
		/// Any exception here is only traced, so the remaining steps of ApplySimulationResults
		/// still run. If the pump lookup throws, the control-valve layer is not set either.
		/// </summary>
		private static void SetExtraLayersVisible(EpanetResultLayerManager epanetLayerManager) {
			try {
				SetLayerVisible(epanetLayerManager.ResultLayers[LongitudinalProfileConstants.Epanet.Structure.PumpCurStatus], true);
				SetLayerVisible(epanetLayerManager.ResultLayers[LongitudinalProfileConstants.Epanet.Structure.ControlValveCurStatus], true);
			} catch(Exception ex) {
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// A null layer info is ignored, so callers can pass unmatched lookups through without
		/// checks.
		/// </summary>
		private static void SetLayerVisible(IFogResultLayerInfo resultLayerInfo, bool visible) {
			if(resultLayerInfo != null) {
				resultLayerInfo.IsVisible = visible;
			}
		}

		/// <summary>
		/// Only the first row of the simulation table is read. If the table is empty, both outputs
		/// stay 0, which selects no layer.
		/// </summary>
		private void GetAutoLoadedLayer(out int nodeLayer, out int linkLayer) {
			nodeLayer = 0;
			linkLayer = 0;
			IFogElement simulationElement = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
			using(FOGCursor resultCur = FOGCursor.MakeSearchCursor(simulationElement.ESRITable, null, true)) {
				if(resultCur.GetNext()) {
					nodeLayer = Convert.ToInt32(GdbUtils.GetRowValue(resultCur.CurrentRow, simulationElement.Fields.FindESRIIndex(
						EpanetStructureConstants.Simulation.AUTO_LOADED_NODE_LAYER)));
					linkLayer = Convert.ToInt32(GdbUtils.GetRowValue(resultCur.CurrentRow, simulationElement.Fields.FindESRIIndex(
						EpanetStructureConstants.Simulation.AUTO_LOADED_LINK_LAYER)));
				}
			}
		}

		/// <summary>
		/// The file name and spatial reference are taken before the dialog is disposed. Import
		/// proceeds only when both were set by an OK result.
		/// </summary>
		public override void Import(ICalveNia project) {
			String fileName = null;
			ESRI.ArcGIS.Geometry.ISpatialReference srs = null;
			using(var impDlg = new FOGImportFromEpanetForm(project)) {
				if(impDlg.ShowDialog(project.OwnerHWnd) == DialogResult.OK) {
					fileName = impDlg.FileName;
					srs = impDlg.SpatialReference;
				}
			}
			if(!String.IsNullOrEmpty(fileName) && (srs != null)) {
				// Short-circuit evaluation means the warning prompt appears only for an
				// incompatible coordinate system, and the import then needs an explicit Yes.
				if(IsCoordinateSystemCompatible(srs) || (ShowIncompatibleCoordinateSystemMessage() == DialogResult.Yes)) {
					EpanetInpFileUtils inpReader = new EpanetInpFileUtils(null, m_project);
					inpReader.CommonSpatialReference = srs;
					inpReader.Import(fileName);
				}
			}
		}

		public override void Export(ICalveNia project) {
			using(SaveFileDialog fileSelector = new SaveFileDialog()) {
				fileSelector.Reset();
				fileSelector.AddExtension = true;
				fileSelector.CheckFileExists = false;
				fileSelector.DefaultExt = "inp";
				fileSelector.DereferenceLinks = true;
				var filterMng = new FileDialogFilterManager() { AddAllFilesFilterToTheEnd = true };
				filterMng.AddFilter(FOG.Project.FOG4Epanet.Properties.Resources.INPUT_FILE_DIALOG_FILTER_NAME, "inp");
				fileSelector.Filter = filterMng.MakeFilters();
				String lastInitialDir = project.Metadata.ComputationPath;
				// Falls back to the user's personal documents folder when the project's
				// computation path no longer exists.
				fileSelector.InitialDirectory = Directory.Exists(lastInitialDir) ? lastInitialDir : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				fileSelector.OverwritePrompt = true;
				fileSelector.ShowHelp = false;
				fileSelector.ValidateNames = true;
				// Suggests the model name as the file name, or an empty name when none is set.
				// OverwritePrompt asks before an existing file is replaced.
				fileSelector.FileName = project.Metadata.ModelName ?? String.Empty;
				if(fileSelector.ShowDialog(project.OwnerHWnd) == DialogResult.OK) {
					new EpanetInpFileUtils(null, project).Export(fileSelector.FileName, true);
				}
			}
		}
	}
}
