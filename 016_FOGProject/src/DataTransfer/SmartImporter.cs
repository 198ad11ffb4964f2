/*
 * Imports rows from a set of external source tables into the project's geodatabase elements in a
 * fixed order: manholes first, then pipes, then every other associated table. RunImport calls
 * Init, Import and the integrity-check report in turn, and runs FinalizeImport in a finally block
 * so it happens even when a step throws. For each table, ImportTable sets the geometry options,
 * may clear the target, and builds the field index mapping kept in MappedIndicesMap. It then
 * updates target rows whose IDs match and inserts the others, depending on the transfer mode.
 * Between the pipe import and the pipe caching, existing pipes whose end manholes were added or
 * updated have their end vertices snapped to the manholes' coordinates.
 */
namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// Subclasses must supply the cache through InstantiateCache and may override the hooks
	/// CustomActions and PostImportAllCustomAction, the prefix manager factory, Init, Import and
	/// FinalizeImport.
	/// </summary>
	public abstract class SmartImporter
	{
		protected FOG.Interfaces.IFogImportOptions m_options;
		protected FOG.Interfaces.ICalveNiaDataImportDataSource m_sourceWorkspace;
		protected System.Collections.Generic.IDictionary<string, FOG.Interfaces.ICalveNiaTableImportInfo> m_sourceTables;
		protected FOG.Interfaces.IFogProgressBar m_trackCancel;
		protected FOG.Interfaces.ImportDataTransferMode m_transferMode;
		protected FOG.Interfaces.IAssociationsFactory m_associationsFactory;
		/// <summary>
		/// Keys of the source tables not yet imported. Removing a key when its table is imported
		/// keeps each table from being imported twice, even though manholes and pipes are handled
		/// ahead of the general loop.
		/// </summary>
		protected System.Collections.Generic.HashSet<string> m_notImportedTables;
		/// <summary>
		/// Target-to-source field index mapping for the table currently being imported. ImportTable
		/// replaces it for each table, so HasDuplicatedIds, IsFieldMapped and the row copying read
		/// the mapping of the last table started.
		/// </summary>
		private FOG.Interfaces.IFogFieldMapping MappedIndicesMap {
			get;
			set;
		}
		protected SmartImporter(FOG.Interfaces.IFogStructure structure, FOG.Interfaces.IAssociationsFactory associationsFactory)
		{
			Structure = structure;
			m_associationsFactory = associationsFactory;
			PipeInfoFactory = new ImportPipeInfoFactory();
		}
		protected FOG.Interfaces.IFogStructure Structure {
			get;
			private set;
		}
		protected abstract SmartImporterCache InstantiateCache();
		/// <summary>
		/// Reads through to Result, so it is usable only after Init has created Result.
		/// </summary>
		protected System.Collections.Generic.List<string> Warnings {
			get {
				return Result.Warnings;
			}
		}
		public FogDatabaseImportResult Result {
			get;
			private set;
		}
		protected FOG.Interfaces.IFogUniqueIdCollector UniqueIdCollector {
			get;
			private set;
		}
		protected SmartImporterCache Cache {
			get;
			set;
		}
		/// <summary>
		/// The finally block guarantees FinalizeImport runs even when Init, Import or the report
		/// throws, for example on a source ID that is too long.
		/// </summary>
		public void RunImport(FOG.Interfaces.ICalveNiaDataImportDataSource source, FOG.Interfaces.ICalveNiaDataImportRuntimeParameters parameters, FOG.Interfaces.IFogProgressBar progressBar)
		{
			try
			{
				Init(source, parameters, progressBar);
				Import();
				ShowValidationCheckResults();
			}
			finally
			{
				FinalizeImport();
			}
		}
		/// <summary>
		/// The order of steps matters here. Cache needs Structure right after it is created, and
		/// the virtual CreateWorkspacePrefixManager reads m_options, so it must run after m_options
		/// is assigned.
		/// </summary>
		protected virtual void Init(FOG.Interfaces.ICalveNiaDataImportDataSource source, FOG.Interfaces.ICalveNiaDataImportRuntimeParameters parameters, FOG.Interfaces.IFogProgressBar progressBar)
		{
			Result = new FogDatabaseImportResult();
			UniqueIdCollector = Structure.NamingPolitics.CreateUniqueIdCollector();
			Cache = InstantiateCache();
			Cache.Structure = Structure;
			// When no additional options are given, a default ImportOptions is used, so m_options
			// is never null after Init.
			m_options = parameters.AdditionalOptions ?? new ImportOptions();
			m_sourceWorkspace = source;
			m_sourceTables = parameters.Associations;
			m_trackCancel = progressBar;
			m_transferMode = parameters.TransferMode;
			// Starts with every associated table key. Keys are removed as tables are imported.
			m_notImportedTables = new System.Collections.Generic.HashSet<string>(m_sourceTables.Keys);
			m_workspacePrefixManager = CreateWorkspacePrefixManager();
			m_workspaceIntegrityChecker = new FOG.Project.DataTransfer.IntegrityChecking.WorkspaceIntegrityChecker(Structure);
		}
		/// <summary>
		/// Manholes are imported and cached before pipes, so that MoveOldPipes can compare pipe end
		/// vertices with the manholes' new positions. Pipes are cached only after the move.
		/// </summary>
		protected virtual void Import()
		{
			RunPersonalImportIfIncluded(FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME);
			Cache.CacheManholesInfo();
			RunPersonalImportIfIncluded(FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME);
			MoveOldPipes();
			Cache.CachePipesInfo();
			foreach (System.Collections.Generic.KeyValuePair<string, FOG.Interfaces.ICalveNiaTableImportInfo> sourceTable in m_sourceTables)
			{
				// Remove returns false for manholes and pipes already imported above, so those
				// tables are skipped here rather than imported again.
				if (m_notImportedTables.Remove(sourceTable.Key))
				{
					ImportTable(sourceTable.Value);
				}
			}
		}
		private void ShowValidationCheckResults()
		{
			m_workspaceIntegrityChecker.ShowResults();
		}
		protected virtual FOG.Project.DataTransfer.PrefixManagement.WorkspacePrefixManager CreateWorkspacePrefixManager()
		{
			return new FOG.Project.DataTransfer.PrefixManagement.WorkspacePrefixManager(m_options);
		}
		/// <summary>
		/// Returns true only when the element has a source table and that table has not been
		/// imported yet. In that case the table is imported and marked as done.
		/// </summary>
		protected bool RunPersonalImportIfIncluded(string fogElementName)
		{
			FOG.Interfaces.ICalveNiaTableImportInfo importInfo;
			if (m_sourceTables.TryGetValue(fogElementName, out importInfo) && m_notImportedTables.Contains(fogElementName))
			{
				ImportTable(importInfo);
				m_notImportedTables.Remove(fogElementName);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Null import info, a missing source table or a missing target element makes this a silent
		/// no-op. Otherwise the steps run in order: geometry options, associations, optional
		/// clearing, ID mapping, duplicate warning, update, insert, custom hook, and extent.
		/// </summary>
		protected void ImportTable(FOG.Interfaces.ICalveNiaTableImportInfo importInfo)
		{
			if (importInfo == null || importInfo.CorrespondingTable == null || importInfo.FogElement == null)
			{
				return;
			}
			FOG.Interfaces.IFogElement targetElement = importInfo.FogElement;
			ESRI.ArcGIS.Geodatabase.ITable targetTable = targetElement.ESRITable;
			// Non-feature tables keep Z and M as true. For feature classes, both flags come from
			// the shape field's geometry definition.
			m_options.OutputSupportsZ = true;
			m_options.OutputSupportsM = true;
			if (targetTable is ESRI.ArcGIS.Geodatabase.IFeatureClass)
			{
				int shapeFieldIndex = targetTable.FindField(targetElement.ESRIFeatureClass.ShapeFieldName);
				m_options.OutputSupportsZ = targetTable.Fields.get_Field(shapeFieldIndex).GeometryDef.HasZ;
				m_options.OutputSupportsM = targetTable.Fields.get_Field(shapeFieldIndex).GeometryDef.HasM;
			}
			TableAssociations tableAssociations = (TableAssociations)m_associationsFactory[targetElement.InternalName];
			TableFieldAssociations tableFieldAssociations = tableAssociations[((ESRI.ArcGIS.Geodatabase.IDataset)importInfo.CorrespondingTable).Name];
			m_options.IsEqualTables = tableAssociations.IsEqual(importInfo.CorrespondingTable);
			m_trackCancel.Message = string.Concat(targetElement.LayerName, " ", FOG.Common.Properties.Resources.PROCESSING);
			// In Replace mode the target is emptied first, so the existing-ID set read below is
			// empty and every source row is inserted.
			if (m_transferMode == FOG.Interfaces.ImportDataTransferMode.Replace)
			{
				FOG.Common.GdbUtils.ClearTable(targetTable);
			}
			MappedIndicesMap = importInfo.CreateIndicesMapping();
			int idFieldIndex = targetElement.Fields.IDField.ESRIIndex;
			// The source column mapped onto the target ID field, or -1 when the ID is not mapped.
			// A value of -1 turns off ID matching: updates are skipped and every source row is
			// inserted.
			int extIdFieldIndex = MappedIndicesMap.GetSourceIndex(idFieldIndex);
			if (extIdFieldIndex < 0)
			{
				extIdFieldIndex = MappedIndicesMap.GetSourceIndex(targetElement.Fields.IDField.ESRIIndex);
				if (extIdFieldIndex >= 0)
				{
					idFieldIndex = targetElement.Fields.IDField.ESRIIndex;
				}
				else
				{
					extIdFieldIndex = -1;
				}
			}
			// Duplicate source IDs only add a warning naming the layer. The import still goes on.
			if (HasDuplicatedIds(importInfo.CorrespondingTable, targetElement))
			{
				Warnings.Add(string.Format(FOG.Common.Properties.Resources.NOT_UNIQUE_ID_IN_EXTERNAL_LAYER_TEMPLATE, targetElement.LayerName));
			}
			// A snapshot of the IDs already in the target, taken after any clearing. Both the
			// update pass and the insert pass use it, and neither adds to it.
			System.Collections.Generic.HashSet<string> uniqueIds = FOG.Common.GdbUtils.GetUniqueValues<string>(targetTable, null, idFieldIndex);
			UpdateRowsIfNecessary(importInfo, tableFieldAssociations, extIdFieldIndex, uniqueIds);
			InsertRowsIfNecessary(importInfo, tableFieldAssociations, extIdFieldIndex, uniqueIds);
			PostImportAllCustomAction(targetElement);
			ComputeEnvelope(targetElement);
		}
		/// <summary>
		/// For feature classes, the insert runs under a schema lock with load-only mode on. The
		/// finally block switches load-only mode off again even when inserting throws.
		/// </summary>
		private void InsertRowsIfNecessary(FOG.Interfaces.ICalveNiaTableImportInfo importInfo, TableFieldAssociations tableFieldAssotiations, int extIdFieldIndex, System.Collections.Generic.HashSet<string> uniqueIds)
		{
			FOG.Interfaces.IFogElement targetElement = importInfo.FogElement;
			ESRI.ArcGIS.Geodatabase.ITable targetTable = targetElement.ESRITable;
			if (targetTable is ESRI.ArcGIS.Geodatabase.IFeatureClass)
			{
				using (new FOG.Common.Utilities.FogWeakExclusiveSchemaLocker((ESRI.ArcGIS.Geodatabase.IFeatureClass)targetTable))
				{
					try
					{
						((ESRI.ArcGIS.Geodatabase.IFeatureClassLoad)targetTable).LoadOnlyMode = true;
						InsertRowsIfNecessaryNotOptimized(importInfo, tableFieldAssotiations, extIdFieldIndex, uniqueIds);
					}
					finally
					{
						((ESRI.ArcGIS.Geodatabase.IFeatureClassLoad)targetTable).LoadOnlyMode = false;
					}
				}
			}
			else
			{
				InsertRowsIfNecessaryNotOptimized(importInfo, tableFieldAssotiations, extIdFieldIndex, uniqueIds);
			}
		}
		private void InsertRowsIfNecessaryNotOptimized(FOG.Interfaces.ICalveNiaTableImportInfo importInfo, TableFieldAssociations tableFieldAssotiations, int extIdFieldIndex, System.Collections.Generic.HashSet<string> uniqueIds)
		{
			// UpdateOnly mode never inserts rows.
			if (m_transferMode == FOG.Interfaces.ImportDataTransferMode.UpdateOnly)
			{
				return;
			}
			FOG.Interfaces.IFogElement targetElement = importInfo.FogElement;
			ESRI.ArcGIS.Geodatabase.ITable targetTable = targetElement.ESRITable;
			using (FOG.Common.FOGCursor searchCursor = FOG.Common.FOGCursor.MakeSearchCursor(importInfo.CorrespondingTable, null, true))
			{
				using (FOG.Common.FOGCursor insertCursor = FOG.Common.FOGCursor.MakeInsertCursor(targetTable, true))
				{
					foreach (ESRI.ArcGIS.Geodatabase.IRow sourceRow in searchCursor.Rows)
					{
						bool elementExists = false;
						// elementExists stays false unless the ID column is mapped, the value is
						// non-null and the ID is already in the target.
						if (extIdFieldIndex != -1)
						{
							object idValue = FOG.Common.GdbUtils.GetRowValue(sourceRow, extIdFieldIndex);
							if (idValue != null)
							{
								string id = idValue.ToString();
								// A source ID longer than the target ID field throws and aborts
								// the whole import.
								if (id.Length > targetElement.Fields.IDField.ESRIField.Length)
								{
									throw new System.Exception(string.Format(FOG.Common.Properties.Resources.ID_IN_SOURCE_DATA_IS_TOO_LONG_TEMPLATE, FOG.Common.GdbUtils.GetFeatureClassName(targetElement.ESRIFeatureClass), targetElement.Fields.IDField.ESRIField.Length));
								}
								elementExists = uniqueIds.Contains(id);
							}
						}
						// A row is inserted when IDs are unmapped, when the prefix manager is
						// enabled, or when the ID is new. Example: with mapped column 3, ID "A7"
						// already present and prefixes disabled, the row is skipped.
						if (extIdFieldIndex == -1 || (m_workspacePrefixManager != null && m_workspacePrefixManager.Enabled) || !elementExists)
						{
							ESRI.ArcGIS.Geodatabase.IRowBuffer rowBuffer = FOG.Common.GdbUtils.CreateRowBuffer(targetTable);
							// If CopyFeatureValues returns false, nothing is inserted and progress
							// is not stepped for that row.
							if (tableFieldAssotiations.CopyFeatureValues(sourceRow, rowBuffer, MappedIndicesMap, m_options))
							{
								// If the custom actions return false, the row is not inserted, but
								// progress is still stepped.
								if (InsertCustomActions(importInfo.FogElement, rowBuffer, sourceRow, elementExists))
								{
									Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingRow(rowBuffer, targetTable);
									insertCursor.InsertRow(rowBuffer);
								}
								try
								{
									m_trackCancel.Step();
								}
								finally
								{
									FOG.Common.CommonUtils.ReleaseComObject(rowBuffer);
								}
							}
							FOG.Common.CommonUtils.ReleaseComObject(rowBuffer);
						}
					}
				}
			}
		}
		/// <summary>
		/// Called once after each table's update and insert passes. It does nothing by default.
		/// </summary>
		protected virtual void PostImportAllCustomAction(FOG.Interfaces.IFogElement targetElement)
		{
		}
		private void UpdateRowsIfNecessary(FOG.Interfaces.ICalveNiaTableImportInfo importInfo, TableFieldAssociations tableFieldAssotiations, int extIdFieldIndex, System.Collections.Generic.HashSet<string> uniqueIds)
		{
			// Updates run only in modes other than Append and Replace, for example UpdateOnly.
			if (m_transferMode == FOG.Interfaces.ImportDataTransferMode.Append || m_transferMode == FOG.Interfaces.ImportDataTransferMode.Replace)
			{
				return;
			}
			// With no existing target IDs or no mapped ID column, there is nothing to match, so
			// the method returns.
			if (uniqueIds.Count == 0 || extIdFieldIndex == -1)
			{
				return;
			}
			FOG.Interfaces.IFogElement targetElement = importInfo.FogElement;
			ESRI.ArcGIS.Geodatabase.ITable targetTable = targetElement.ESRITable;
			int idFieldIndex = targetElement.Fields.IDField.ESRIIndex;
			string idFieldName = targetElement.Fields[idFieldIndex].ESRIName;
			using (FOG.Common.FOGCursor searchCursor = FOG.Common.FOGCursor.MakeSearchCursor(importInfo.CorrespondingTable, null, true))
			{
				foreach (ESRI.ArcGIS.Geodatabase.IRow sourceRow in searchCursor.Rows)
				{
					object idValue = FOG.Common.GdbUtils.GetRowValue(sourceRow, extIdFieldIndex);
					if (idValue == null)
					{
						continue;
					}
					string id = idValue.ToString();
					if (id.Length > targetElement.Fields.IDField.ESRIField.Length)
					{
						throw new System.Exception(string.Format(FOG.Common.Properties.Resources.ID_IN_SOURCE_DATA_IS_TOO_LONG_TEMPLATE, FOG.Common.GdbUtils.GetFeatureClassName(targetElement.ESRIFeatureClass), targetElement.Fields.IDField.ESRIField.Length));
					}
					// Source IDs not yet in the target are left for the insert pass.
					if (!uniqueIds.Contains(id))
					{
						continue;
					}
					string whereClause = null;
					// The where clause depends on the ID field type. OID and integer fields
					// compare against Convert.ToInt32(id), which throws FormatException on a
					// non-numeric ID. Other field types compare the ID as a string.
					if (targetElement.Fields.IDField.IsOIDField)
					{
						whereClause = FOG.Common.ArcGisSystem.FogQueryConstructor.OidEquals(targetTable, System.Convert.ToInt32(id));
					}
					else if (targetElement.Fields.IDField.ESRIFieldType == ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeInteger)
					{
						whereClause = FOG.Common.ArcGisSystem.FogQueryConstructor.FieldEquals(targetElement.Fields.IDField.ESRIName, System.Convert.ToInt32(id));
					}
					else
					{
						whereClause = FOG.Common.ArcGisSystem.FogQueryConstructor.FieldEquals(idFieldName, id);
					}
					ESRI.ArcGIS.Geodatabase.IQueryFilter filter = FOG.Common.GdbUtils.CreateQueryFilter(string.Empty, whereClause);
					using (FOG.Common.FOGCursor updateCursor = FOG.Common.FOGCursor.MakeUpdateCursor(targetTable, filter))
					{
						// The loop stops after the first target row is written. Rows rejected by
						// the custom actions step progress, and the loop moves on to the next
						// matching row.
						foreach (ESRI.ArcGIS.Geodatabase.IRow targetRow in updateCursor.Rows)
						{
							if (tableFieldAssotiations.CopyFeatureValues(sourceRow, targetRow, MappedIndicesMap, m_options))
							{
								if (UpdateCustomActions(importInfo.FogElement, targetRow, sourceRow))
								{
									Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingRow(targetRow);
									updateCursor.UpdateCurrent();
									break;
								}
								m_trackCancel.Step();
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Reads only the ID column, plus the OID when the table has one. Returns true at the first
		/// ID that UniqueIdCollector refuses to add. Returns false when the ID is unmapped or every
		/// ID is accepted. Null IDs are passed as the empty string.
		/// </summary>
		private bool HasDuplicatedIds(ESRI.ArcGIS.Geodatabase.ITable sourceTable, FOG.Interfaces.IFogElement targetElement)
		{
			int sourceIdIndex = MappedIndicesMap.GetSourceIndex(targetElement.Fields.IDField.ESRIIndex);
			if (sourceIdIndex < 0)
			{
				return false;
			}
			ESRI.ArcGIS.Geodatabase.IQueryFilter filter = FOG.Common.GdbUtils.CreateQueryFilter(FOG.Common.ArcGisSystem.FogQueryConstructor.MakeFieldsList(new string[] { sourceTable.Fields.get_Field(sourceIdIndex).Name }), string.Empty);
			if (sourceTable.HasOID)
			{
				filter.AddField(sourceTable.OIDFieldName);
			}
			using (FOG.Common.FOGCursor cursor = FOG.Common.FOGCursor.MakeSearchCursor(sourceTable, filter, true))
			{
				foreach (ESRI.ArcGIS.Geodatabase.IRow row in cursor.Rows)
				{
					object idValue = FOG.Common.GdbUtils.GetRowValue(row, sourceIdIndex);
					string id = idValue != null ? idValue.ToString() : string.Empty;
					if (!UniqueIdCollector.IsAddingUniqueId(targetElement, id))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// The update path only runs CustomActions. There is no prefix processing or integrity
		/// check, unlike the insert path.
		/// </summary>
		private bool UpdateCustomActions(FOG.Interfaces.IFogElement fogElement, ESRI.ArcGIS.Geodatabase.IRowBuffer featureBuffer, ESRI.ArcGIS.Geodatabase.IRow extenrnalRow)
		{
			return CustomActions(fogElement, featureBuffer, extenrnalRow);
		}
		/// <summary>
		/// The prefix manager processes the buffer first. Integrity checks are recorded for every
		/// project type except Water. CustomActions then decides whether the row is written.
		/// </summary>
		private bool InsertCustomActions(FOG.Interfaces.IFogElement fogElement, ESRI.ArcGIS.Geodatabase.IRowBuffer featureBuffer, ESRI.ArcGIS.Geodatabase.IRow extenrnalRow, bool elementExists)
		{
			m_workspacePrefixManager.ProcessElement(fogElement, featureBuffer, elementExists);
			if (fogElement.Project.ProjectType != FOG.Interfaces.ProjectTypes.Water)
			{
				m_workspaceIntegrityChecker.Check(fogElement, featureBuffer);
			}
			return CustomActions(fogElement, featureBuffer, extenrnalRow);
		}
		/// <summary>
		/// Per-row hook for subclasses. Returning false stops the insert or update of that row.
		/// </summary>
		protected virtual bool CustomActions(FOG.Interfaces.IFogElement fogElement, ESRI.ArcGIS.Geodatabase.IRowBuffer featureBuffer, ESRI.ArcGIS.Geodatabase.IRow externalRow)
		{
			return true;
		}
		/// <summary>
		/// Tables without a feature class are skipped. Otherwise the feature class extent is
		/// recomputed and then added to the total extent in Result.
		/// </summary>
		protected void ComputeEnvelope(FOG.Interfaces.IFogElement fogElement)
		{
			if (fogElement.ESRIFeatureClass == null)
			{
				return;
			}
			FOG.Common.GdbUtils.UpdateFeatureClassExtent(fogElement.ESRIFeatureClass);
			Result.AppendElementExtentToTotalImport(fogElement);
		}
		/// <summary>
		/// Looks at pipes with a non-null ID that are not already in Cache.Pipes. When an end
		/// vertex was snapped to a changed manhole, the pipe is added to the cache and its row is
		/// rewritten through the update cursor.
		/// </summary>
		protected void MoveOldPipes()
		{
			FOG.Interfaces.IFogElement pipes = Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME];
			FOG.Interfaces.IFogField idField = pipes.Fields.IDField;
			FOG.Interfaces.IFogField fromManholeIdField = pipes.Fields[FOG.Interfaces.StructureConstants.Pipes.FROM_MANHOLE_ID];
			FOG.Interfaces.IFogField toManholeIdField = pipes.Fields[FOG.Interfaces.StructureConstants.Pipes.TO_MANHOLE_ID];
			ESRI.ArcGIS.Geodatabase.IQueryFilter filter = FOG.Common.GdbUtils.CreateQueryFilter(string.Empty, FOG.Common.ArcGisSystem.FogQueryConstructor.FieldIsNotNull(idField.ESRIName));
			using (FOG.Common.FOGCursor cursor = FOG.Common.FOGCursor.MakeUpdateCursor(pipes.ESRIFeatureClass, filter))
			{
				foreach (ESRI.ArcGIS.Geodatabase.IFeature pipe in cursor.Features)
				{
					// This is a direct cast, so an ID value that is not a string throws
					// InvalidCastException.
					string pipeId = (string)FOG.Common.GdbUtils.GetRowValue(pipe, idField.ESRIIndex);
					if (!string.IsNullOrEmpty(pipeId) && !Cache.Pipes.ContainsId(pipeId) && UpdateMovedStructures(pipe, fromManholeIdField.ESRIIndex, toManholeIdField.ESRIIndex))
					{
						ImportPipeInfo pipeInfo = GetPipeInfo((ESRI.ArcGIS.Geodatabase.IFeatureBuffer)pipe);
						if (pipeInfo != null)
						{
							Cache.AddPipe(pipeInfo);
							Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingFeature(pipe);
						}
						// The snapped geometry is written even when no pipe info could be created.
						cursor.UpdateCurrent();
					}
				}
			}
			FOG.Common.CommonUtils.ReleaseComObject(filter);
		}
		/// <summary>
		/// The pipe is marked New when the buffer is not a row or has a negative OID. Otherwise the
		/// factory's status is kept.
		/// </summary>
		protected ImportPipeInfo GetPipeInfo(ESRI.ArcGIS.Geodatabase.IFeatureBuffer pipe)
		{
			FOG.Interfaces.IFogElement pipes = Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME];
			ImportPipeInfo pipeInfo = PipeInfoFactory.Create(pipes, pipe);
			if (!(pipe is ESRI.ArcGIS.Geodatabase.IRow) || ((ESRI.ArcGIS.Geodatabase.IRow)pipe).OID < 0)
			{
				pipeInfo.Status = ObjectImportStatus.New;
			}
			return pipeInfo;
		}
		protected ImportPipeInfoFactory PipeInfoFactory {
			get;
			set;
		}
		/// <summary>
		/// Needs both manhole IDs, and only uses manholes in the cache that were Updated or Added.
		/// Each end vertex is copied, projected into the manholes' reference, compared, given the
		/// manhole's X and Y, and projected back. Example: a start vertex at (10, 5) with its
		/// manhole at (10, 6) is replaced, and the method returns true. Interior vertices are never
		/// touched.
		/// </summary>
		private bool UpdateMovedStructures(ESRI.ArcGIS.Geodatabase.IFeature pipe, int fromManholeIdIndex, int toManholeIdIndex)
		{
			bool moved = false;
			string fromManholeId = FOG.Common.GdbUtils.GetRowValue(pipe, fromManholeIdIndex) as string;
			string toManholeId = FOG.Common.GdbUtils.GetRowValue(pipe, toManholeIdIndex) as string;
			if (!string.IsNullOrEmpty(fromManholeId) && !string.IsNullOrEmpty(toManholeId))
			{
				ESRI.ArcGIS.Geometry.IPointCollection points = (ESRI.ArcGIS.Geometry.IPointCollection)pipe.Shape;
				if (points.PointCount != 0)
				{
					ESRI.ArcGIS.Geometry.ISpatialReference manholesSpatialReference = Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference;
					ESRI.ArcGIS.Geometry.ISpatialReference pipesSpatialReference = Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME].ESRISpatialReference;
					ImportManholeInfo manhole = Cache.TryGetManhole(fromManholeId);
					if (manhole != null && (manhole.Updated || manhole.Added))
					{
						ESRI.ArcGIS.Geometry.IPoint startPoint = FOG.Common.GeometryUtils.Project<ESRI.ArcGIS.Geometry.IPoint>(FOG.Common.GeometryUtils.CreateCopy<ESRI.ArcGIS.Geometry.IPoint>(points.get_Point(0)), manholesSpatialReference);
						if (startPoint.X != manhole.X || startPoint.Y != manhole.Y)
						{
							startPoint.X = manhole.X;
							startPoint.Y = manhole.Y;
							points.UpdatePoint(0, FOG.Common.GeometryUtils.Project<ESRI.ArcGIS.Geometry.IPoint>(startPoint, pipesSpatialReference));
							moved = true;
						}
					}
					manhole = Cache.TryGetManhole(toManholeId);
					if (manhole != null && (manhole.Updated || manhole.Added))
					{
						ESRI.ArcGIS.Geometry.IPoint endPoint = FOG.Common.GeometryUtils.Project<ESRI.ArcGIS.Geometry.IPoint>(FOG.Common.GeometryUtils.CreateCopy<ESRI.ArcGIS.Geometry.IPoint>(points.get_Point(points.PointCount - 1)), manholesSpatialReference);
						if (endPoint.X != manhole.X || endPoint.Y != manhole.Y)
						{
							endPoint.X = manhole.X;
							endPoint.Y = manhole.Y;
							points.UpdatePoint(points.PointCount - 1, FOG.Common.GeometryUtils.Project<ESRI.ArcGIS.Geometry.IPoint>(endPoint, pipesSpatialReference));
							moved = true;
						}
					}
				}
				// The edited point collection is assigned back as the shape whenever both IDs are
				// present, whether or not a vertex moved.
				pipe.Shape = (ESRI.ArcGIS.Geometry.IGeometry)points;
			}
			return moved;
		}
		/// <summary>
		/// Throws ArgumentOutOfRangeException for a name that is not a field of the element. Only
		/// meaningful while MappedIndicesMap holds the current table's mapping.
		/// </summary>
		protected bool IsFieldMapped(FOG.Interfaces.IFogElement targetElement, string internalFieldName)
		{
			int fieldIndex = targetElement.Fields.FindESRIIndex(internalFieldName);
			if (fieldIndex < 0)
			{
				throw new System.ArgumentOutOfRangeException("internalFieldName", "Not an internal name of element field");
			}
			return MappedIndicesMap.GetSourceIndex(fieldIndex) >= 0;
		}
		/// <summary>
		/// Drops the cache and the pending-table set. Result stays readable after the import.
		/// </summary>
		protected virtual void FinalizeImport()
		{
			Cache = null;
			m_notImportedTables = null;
		}
		/// <summary>
		/// Created in Init through the virtual factory method, and read by the insert path and
		/// InsertCustomActions.
		/// </summary>
		private FOG.Project.DataTransfer.PrefixManagement.WorkspacePrefixManager m_workspacePrefixManager;
		private FOG.Project.DataTransfer.IntegrityChecking.WorkspaceIntegrityChecker m_workspaceIntegrityChecker;
	}
}
