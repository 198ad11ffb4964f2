/*
 * Repairs a pipe network whose pipes lack end manholes. CreateMissingManholes rejects a network
 * without pipes, runs MissingManholesAnalyzer with the current project and parameters, and throws
 * when it finds no manhole to create. The writes happen in one workspace edit operation: manhole
 * features are inserted first, then the listed pipe rows get their from/to manhole IDs rewritten.
 * Any exception aborts the whole edit and is rethrown. The analysis result is returned to the
 * caller.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.Network.Construction;

namespace FOG.Project.Network.MissingManholes
{
	class FogMissingManholesConstructor
	{
		private IFogStructure Structure 
		{
			get { return CurrentProject.Structure; }
		}

		public ICalveNia CurrentProject { get; set; }
		public IFogProgressBar ProgressBar { get; set; }
		public FogManholeConstructor ManholeConstructor { get; set; }

		public CreateMissingManholeParameters Parameters { get; set; }

		public MissingManholesNetworkRepairing CreateMissingManholes()
		{
			// A missing progress bar is replaced so the Step calls in the helpers need no null
			// checks.
			if (ProgressBar == null)
				ProgressBar = new DummyProgressBar();

			IFogElement manholes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
			if (manholes.IsEmpty)
				throw new NotApplicableDataException(Resources.NO_PIPE_IN_NETWORK);

			MissingManholesAnalyzer analyzer = 
				new MissingManholesAnalyzer {CurrentProject = CurrentProject, Parameters = Parameters}	;
			MissingManholesNetworkRepairing repairing = analyzer.AnalyzeRepairing();
			if (!repairing.NeedToRepair)
				throw new NotApplicableDataException(Resources.NO_MISSING_MANHOLES_FOUND);

			// There is one step per planned manhole and one per pipe to update, matching the Step
			// calls in the two helpers; e.g. 3 manholes and 5 pipes give 8 steps.
			ProgressBar.Initialize(Resources.CREATE_MISSING_MANHOLES,
				repairing.MissingManholes.Count + repairing.PipesMissingManholesByOid.Count);

			FogWorkspaceEditingOperation editOper = FogWorkspaceEditingOperation.Create(Structure.Workspace);
			try
			{
				editOper.StartEditing();
				// Manholes are inserted before the pipes are updated, because the pipe columns
				// receive the IDs of these manholes.
				CreateNewManholeRows(repairing);
				UpdatePipeReferencesToNewManholes(repairing);
				editOper.StopEditing(Resources.CREATE_MISSING_MANHOLES);
			}
			catch (Exception)
			{
				editOper.AbortEditing();
				throw;
			}
			return repairing;
		}

		private void CreateNewManholeRows(MissingManholesNetworkRepairing requiredRepairing)
		{
			IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
			var newManholeIDs = new HashSet<int>();
			using (FOGCursor cursor = FOGCursor.MakeInsertCursor(manholes.ESRIFeatureClass, true))
			{
				foreach (MissingManhole manholeToCreate in requiredRepairing.MissingManholes)
				{
					// An entry registered as existing already has a row, so only its progress step
					// is taken.
					if (manholeToCreate.IsExisting)
					{
						ProgressBar.Step();
						continue;
					}

					FogNewManholeSource manholeSource = new FogNewManholeSource
					{
						ManholeToCreate = new Extension.Network.NewManholeToCreate(manholeToCreate.Location)
					};

					var manholeBuffer = ManholeConstructor.CreateDefaultManholeBufferFast(manholeSource,
						manholeToCreate.ID);
					manholes.SetRowValue(manholeBuffer, StructureConstants.Manholes.BOTTOM_LEVEL,
						manholeToCreate.SuggestedBottomLevel);
					// A suggested bottom level is marked as calculated; without one the level
					// stays null and is marked as missing.
					manholes.SetRowValue(manholeBuffer, StructureConstants.Manholes.BOTTOM_STATUS,
						manholeToCreate.SuggestedBottomLevel.HasValue
						? fogMeasurementTypes.fogMsrCALCULATED
						: fogMeasurementTypes.fogMsrMISSING);
					int newManholeOID = cursor.InsertFeature(manholeBuffer);
					manholes.FogObjectGroup.DisposeObject(newManholeOID);
					newManholeIDs.Add(newManholeOID);
					ProgressBar.Step();
				}
			}
		}

		private void UpdatePipeReferencesToNewManholes(MissingManholesNetworkRepairing requiredRepairing)
		{
			IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
			var pipesQueryFilter = GdbUtils.CreateQueryFilter(
				FogQueryConstructor.MakeFieldsList(pipes, true, false, StructureConstants.Pipes.FROM_MANHOLE_ID,
					StructureConstants.Pipes.TO_MANHOLE_ID, StructureConstants.Pipes.PIPE_ID),
				FogQueryConstructor.OidInList(pipes, requiredRepairing.PipesMissingManholesByOid.Keys));
			using (FOGCursor cursorUpdate = FOGCursor.MakeUpdateCursor(pipes.ESRIFeatureClass, pipesQueryFilter))
				foreach (var pipeRow in cursorUpdate.Features)
				{
					// The query filter returns only pipes whose OID is a key of this dictionary,
					// so this lookup finds an entry.
					PipeWithMissingManholes damagedPipe = requiredRepairing.PipesMissingManholesByOid[pipeRow.OID];
					if (damagedPipe.MissingFromManhole != null)
					{
						pipes.SetRowValue(pipeRow, StructureConstants.Pipes.FROM_MANHOLE_ID,
							damagedPipe.MissingFromManhole.ID);
					}
					if (damagedPipe.MissingToManhole != null)
					{
						pipes.SetRowValue(pipeRow, StructureConstants.Pipes.TO_MANHOLE_ID, damagedPipe.MissingToManhole.ID);
					}
					// Every selected row is written back, even when neither end ID changed.
					cursorUpdate.UpdateCurrent();
					ProgressBar.Step();
				}
		}
	}
}
