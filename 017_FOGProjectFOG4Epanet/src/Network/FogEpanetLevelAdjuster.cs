/*
 * Recomputes the bottom levels of EPANET manholes whose bottom status is not Set, either from a
 * terrain raster or from each manhole's own top level, in both cases minus a given height. Each
 * adjustment makes three passes: a search pass collects per-ID elevations and an ID-keyed map for
 * pipe diameters, DeriveMaxDiameterForManholesAndUpdatePipes writes those elevations to pipe ends
 * and fills in the largest connected diameter, and an update pass writes the manhole rows. The
 * ground bottom level is the new bottom minus that largest diameter. Manholes whose IDs match
 * reservoirs with a positive area are handled apart: on the terrain path their top level is also
 * set to terrain, on the top-level path their rows are left unchanged.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Terrain;
using FOG.Interfaces;
using FOG.Project.Network;

namespace FOG.Project.FOG4Epanet.Network
{
	internal sealed class FogEpanetLevelAdjuster : FogLevelAdjuster
	{
		public FogEpanetLevelAdjuster(IFogExtension extension)
			: base(extension)
		{ }

		/// <summary>
		/// Exceptions are caught and their message added to the result, so callers get a result
		/// rather than an exception; Success is set only when at least one manhole or pipe row was
		/// written.
		/// </summary>
		public override ICommandResult AdjustManholeBottomLevelToGroundLevel(string caption, double height)
		{
			var project = Project;
			var structure = project.Structure;
			var manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
			var result = new FogCommandResult { CommandName = caption };

			var raster = structure.RasterLayer;
			// Without a raster there is nothing to sample, so the command ends with a warning
			// before any progress dialog is created.
			if (raster == null)
			{
				result.AddIfNotReported(Common.Properties.Resources.WARNING_NO_TERRAIN_LEVEL_IN_MODEL);
				return result;
			}

			var progressDialog = new ArcMapProgressDialogProgressBar(Project.OwnerHWnd.Handle.ToInt32());

			try
			{
				var manholeLayer = manholes.ESRIFeatureLayer;

				var terrainCalculator = new GridTerrain(raster, m_appContext.DefaultMapContext.Map.SpatialReference);

				var manholeIdField = manholes.Fields.IDField;
				var bottomLevelField = manholes.Fields[structure.Network.ModelBottomLevelFieldName];
				var bottomStatusField = manholes.Fields[structure.Network.ModelBottomStatusFieldName];
				var groundBottomLevelField = manholes.Fields[StructureConstants.Manholes.BOTTOM_LEVEL];
				var groundBottomStatusField = manholes.Fields[StructureConstants.Manholes.BOTTOM_STATUS];
				var groundTopLevelField = manholes.Fields[structure.Network.ModelTopLevelFieldName];
				var groundTopStatusField = manholes.Fields[structure.Network.ModelTopStatusFieldName];

				string fieldsList = FOGCursor.MakeFieldsList(manholes, true, true,
					manholeIdField.InternalName, groundTopLevelField.InternalName, groundTopStatusField.InternalName,
					bottomLevelField.InternalName, bottomStatusField.InternalName, groundBottomLevelField.InternalName, groundBottomStatusField.InternalName);

				// The enum is formatted as its integer value, so the filter keeps only manholes
				// whose bottom status differs from Set; under SQL comparison rules a null status
				// does not satisfy the filter either.
				string manholeFilterString = String.Format("{0}<>{1:D}", bottomStatusField.ESRIName, fogMeasurementTypes.Set);
				var queryFilterManholes = GdbUtils.CreateQueryFilter(fieldsList, manholeFilterString);

				// The total is the pipe count plus four times the filtered manhole count.
				progressDialog.Initialize(caption, project.Structure[StructureConstants.Pipes.ELEMENT_NAME].FeatureCount + 4 * GetFeatureCount(manholeLayer, queryFilterManholes, true));

				Dictionary<Int32, Double> manholeLevels = CalculateManholeTerrainLevels(queryFilterManholes, true, terrainCalculator, progressDialog);

				// Both maps compare IDs case-insensitively under the current culture, so pipe FROM
				// and TO IDs match manhole IDs regardless of letter case.
				var maxManholeRadiuses = new Dictionary<string, double>(StringComparer.CurrentCultureIgnoreCase);
				var manholeElevation = new Dictionary<string, double>(StringComparer.CurrentCultureIgnoreCase);
				using (var cursor = FOGCursor.MakeSearchCursor(manholeLayer, queryFilterManholes,
					true, CursorOptions.UseRecyclingCursor))
					foreach (IFeature feature in cursor.Features)
					{
						var id = (string) GdbUtils.GetRowValue(feature, manholeIdField.ESRIIndex);
						if (!String.IsNullOrEmpty(id))
						{
							// Every manhole with an ID gets a key here, so the update pass below
							// can read maxManholeRadiuses[id] for any ID it meets from the same
							// filter; the value becomes the largest pipe diameter, not a radius.
							maxManholeRadiuses[id] = 0;		// will fill-in by pipes

							double newLevel;
							// Only manholes with a sampled terrain level get an elevation, so
							// pipes ending at unsampled manholes keep their levels.
							if (manholeLevels.TryGetValue(feature.OID, out newLevel))
								manholeElevation[id] = newLevel - height;
						}
						progressDialog.Step();
					}

				progressDialog.Message = Common.Properties.Resources.MESSAGE_PIPE_PROCESSING;
				// after manholes levels are calculated we can recalculate 'connected' pipe levels
				int derived = DeriveMaxDiameterForManholesAndUpdatePipes(maxManholeRadiuses, manholeElevation, progressDialog);

				progressDialog.Message = Common.Properties.Resources.MESSAGE_MANHOLE_PROCESSING;
				// update manhole elevation
				var changes = 0;
				using (var cursor = FOGCursor.MakeUpdateCursor(manholeLayer, queryFilterManholes, CursorOptions.UseRecyclingCursor))
				{
					var excluded = CollectExcludedManholeIds();
					var levelCalcPrecision = structure.Extension.Options.ProjectSettings.NetworkLevelPrecision;

					foreach (IFeature feature in cursor.Features)
					{
						progressDialog.Step();

						var id = (string) GdbUtils.GetRowValue(feature, manholeIdField.ESRIIndex);
						var shape = feature.Shape;
						if (GeometryUtils.IsNullOrEmpty(shape) || String.IsNullOrEmpty(id))
							continue;

						// A null level is read as double.MaxValue so it never equals the new level
						// and the row is always rewritten.
						var currentLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(feature, bottomLevelField.ESRIIndex), double.MaxValue);
						var currentStatus = FogValuesConverter.ToMeasurementType(GdbUtils.GetRowValue(feature, bottomStatusField.ESRIIndex));

						double newLevel;
						if (manholeLevels.TryGetValue(feature.OID, out newLevel))
							if (!(currentLevel == newLevel - height && currentStatus != fogMeasurementTypes.Inferred))
							{
								// The model bottom is written as sampled level minus height, while
								// the ground bottom below is rounded to the project level
								// precision.
								GdbUtils.SetRowValue(feature, bottomLevelField.ESRIIndex, newLevel - height);
								GdbUtils.SetRowValue(feature, bottomStatusField.ESRIIndex, fogMeasurementTypes.Calculated);

								// ground should be independent - any way it is copypasted from depth
								var groundLevel = maxManholeRadiuses[id];
								// Example: terrain 120.0, height 2.5 and connected pipes of
								// diameter 0.3 and 0.5 give a bottom of 117.5 and a ground bottom
								// of 117.0.
								GdbUtils.SetRowValue(
									feature,
									groundBottomLevelField.ESRIIndex,
									Math.Round(newLevel - height - groundLevel, levelCalcPrecision));
								GdbUtils.SetRowValue(feature, groundBottomStatusField.ESRIIndex, fogMeasurementTypes.Calculated);

								// manholes of some of these types are always connected to terrain level
								if (excluded.Contains(id))
								{
									// For manholes whose IDs match reservoir IDs the top level is
									// also set to the sampled terrain level.
									GdbUtils.SetRowValue(feature, groundTopLevelField.ESRIIndex, newLevel);
									GdbUtils.SetRowValue(feature, groundTopStatusField.ESRIIndex, fogMeasurementTypes.Calculated);
								}

								cursor.UpdateCurrent();
								changes++;
							}
					}
				}
				// The reported count adds updated manhole rows to updated pipe rows, so one
				// manhole change can count once here and again for each pipe end it moved.
				var updated = changes + derived;
				result.AddIfNotReported(updated + Common.Properties.Resources.ITEMS_WERE_PROCESSED);
				if (updated > 0)
					result.Success = true;
			}
			catch (Exception ex)
			{
				result.AddIfNotReported(ex.Message, true);
			}
			finally
			{
				progressDialog.Dispose();
			}

			return result;
		}

		/// <summary>
		/// Works like the terrain variant but takes the level from each manhole's top level, so no
		/// raster is needed and only two manhole passes are counted in the progress total.
		/// </summary>
		public override ICommandResult AdjustManholeBottomLevelToTopLevel(string caption, double height)
		{
			var result = new FogCommandResult { CommandName = caption };

			var progressDialog = new ArcMapProgressDialogProgressBar(Project.OwnerHWnd.Handle.ToInt32());
			try
			{
				var structure = Project.Structure;
				var manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
				var manholeLayer = manholes.ESRIFeatureLayer;
				var manholeIdField = manholes.Fields.IDField;
				var bottomLevelField = manholes.Fields[structure.Network.ModelBottomLevelFieldName];
				var bottomStatusField = manholes.Fields[structure.Network.ModelBottomStatusFieldName];
				var topLevelField = manholes.Fields[structure.Network.ModelTopLevelFieldName];
				var topStatusField = manholes.Fields[structure.Network.ModelTopStatusFieldName];
				var groundBottomLevelField = manholes.Fields[StructureConstants.Manholes.BOTTOM_LEVEL];
				var groundBottomStatusField = manholes.Fields[StructureConstants.Manholes.BOTTOM_STATUS];

				// Reservoir-matched manholes are collected before the passes; they still feed
				// elevations to pipes in the search pass but are skipped when manhole rows are
				// written.
				var excluded = CollectExcludedManholeIds();

				string fieldsList = FOGCursor.MakeFieldsList(manholes, true, true,
					manholeIdField.InternalName, topLevelField.InternalName, topStatusField.InternalName,
					bottomLevelField.InternalName, bottomStatusField.InternalName, groundBottomLevelField.InternalName,
					groundBottomStatusField.InternalName);

				string manholeFilterString = String.Format("{0}<>{1:D}", bottomStatusField.ESRIName,
					fogMeasurementTypes.Set);
				var queryFilterManholes = GdbUtils.CreateQueryFilter(fieldsList, manholeFilterString);
				progressDialog.Initialize(caption,
					structure[StructureConstants.Pipes.ELEMENT_NAME].FeatureCount +
					2 * GetFeatureCount(manholeLayer, queryFilterManholes, true));

				var manholeElevation = new Dictionary<string, double>(StringComparer.CurrentCultureIgnoreCase);
				var manholeRadiuses = new Dictionary<string, double>(StringComparer.CurrentCultureIgnoreCase);
				using (var cursor = FOGCursor.MakeSearchCursor(manholeLayer, queryFilterManholes,
						true, CursorOptions.UseRecyclingCursor))
					foreach (IFeature feature in cursor.Features)
					{

						var id = (string) GdbUtils.GetRowValue(feature, manholeIdField.ESRIIndex);
						if (!String.IsNullOrEmpty(id))
						{
							var topLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(feature, topLevelField.ESRIIndex), double.NaN);
							var topStatus = FogValuesConverter.ToMeasurementType(GdbUtils.GetRowValue(feature,
									topStatusField.ESRIIndex));
							// Manholes with a null or Inferred top level get neither an elevation
							// nor a diameter entry, so their pipe ends are not touched.
							if (!double.IsNaN(topLevel) && topStatus != fogMeasurementTypes.Inferred)
							{
								manholeElevation[id] = topLevel - height;
								manholeRadiuses[id] = 0;
							}
						}
						progressDialog.Step();
					}

				// after manholes levels are calculated we can recalculate 'connected' pipe levels
				int derived = DeriveMaxDiameterForManholesAndUpdatePipes(manholeRadiuses, manholeElevation, progressDialog);

				var changes = 0;
				using (var cursor = FOGCursor.MakeUpdateCursor(manholeLayer, queryFilterManholes,
						CursorOptions.UseRecyclingCursor))
				{
					var levelCalcPrecision = structure.Extension.Options.ProjectSettings.NetworkLevelPrecision;

					var nullTopLevelsCounter = 0;
					foreach (IFeature feature in cursor.Features)
					{
						progressDialog.Step();

						var id = (string) GdbUtils.GetRowValue(feature, manholeIdField.ESRIIndex);
						// This exclusion check sits before the counter, so excluded manholes are
						// not counted as null top levels.
						if (string.IsNullOrEmpty(id) || excluded.Contains(id))
							continue;

						var topLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(feature, topLevelField.ESRIIndex), double.NaN);
						var topStatus = FogValuesConverter.ToMeasurementType(GdbUtils.GetRowValue(feature, topStatusField.ESRIIndex));
						// The same test as the search pass guarantees manholeRadiuses already
						// holds this ID when it is read below.
						if (topStatus != fogMeasurementTypes.Inferred && !double.IsNaN(topLevel))
						{
							// Example: top 50.0 and height 1.2 give a bottom of 48.8; with a
							// widest pipe of 0.4 the ground bottom is 48.4, both rounded to the
							// project precision.
							var level = Math.Round(topLevel - height, levelCalcPrecision);
							GdbUtils.SetRowValue(feature, bottomLevelField.ESRIIndex, level);
							GdbUtils.SetRowValue(feature, bottomStatusField.ESRIIndex, fogMeasurementTypes.Calculated);

							// and also ground
							var groundLevel = manholeRadiuses[id];
							GdbUtils.SetRowValue(feature, groundBottomLevelField.ESRIIndex, Math.Round(level - groundLevel, levelCalcPrecision));
							GdbUtils.SetRowValue(feature, groundBottomStatusField.ESRIIndex, fogMeasurementTypes.Calculated);

							cursor.UpdateCurrent();
							changes++;
						}
						else
							nullTopLevelsCounter++;
					}
					// Rows whose top level is null or Inferred are counted and reported once as a
					// warning rather than per row.
					if (nullTopLevelsCounter > 0)
						result.AddIfNotReported(Common.Properties.Resources.SOME_TOP_LEVELS_ARE_NULL);
				}

				var updated = changes + derived;
				result.AddIfNotReported(updated + Common.Properties.Resources.ITEMS_WERE_PROCESSED);
				if (updated > 0)
					result.Success = true;
			}
			catch (Exception ex)
			{
				result.AddIfNotReported(ex.Message, true);
			}
			finally
			{
				progressDialog.Dispose();
			}

			return result;
		}

		/// <summary>
		/// Returns the IDs of reservoir features that have a non-null ID and an area greater than
		/// zero; the set uses the default case-sensitive string comparison, unlike the ID maps.
		/// </summary>
		protected override HashSet<string> CollectExcludedManholeIds()
		{
			var result = new HashSet<string>();

			var reservoirs = Project.Structure[StructureConstants.Reservoirs.ELEMENT_NAME];
			var idField = reservoirs.Fields.IDField;

			string fieldsList = FOGCursor.MakeFieldsList(reservoirs, true, false, idField.InternalName);
			// The area function name comes from the workspace's SQL syntax, so the where clause
			// matches the dialect of the geodatabase holding the reservoirs.
			var getAreaFunction = ((ISQLSyntax)reservoirs.Workspace).GetFunctionName(esriSQLFunctionName.esriSQLArea);
			var filter = GdbUtils.CreateQueryFilter(fieldsList, String.Format("{0} IS NOT NULL AND {1}({0})>0", idField.ESRIName, getAreaFunction));
			using (var cursor = FOGCursor.MakeSearchCursor(reservoirs.ESRIFeatureClass, filter, true))
				foreach (IRow row in cursor.Rows)
				{
					var id = GdbUtils.GetRowValue(row, idField.ESRIIndex) as string;
					result.Add(id);
				}
			CommonUtils.ReleaseComObject(filter);

			return result;
		}

		/// <summary>
		/// Scans every pipe once, raising each manhole's entry in manholeRadiuses to the largest
		/// diameter of any pipe touching it and copying manhole elevations onto matching pipe ends;
		/// returns the number of pipe rows written.
		/// </summary>
		private int DeriveMaxDiameterForManholesAndUpdatePipes(Dictionary<string, double> manholeRadiuses,
		                                                       Dictionary<string, double> manholeElevation,
		                                                       IFogProgressBar progressor)
		{
			int result = 0;

			// An empty map means no manhole qualified, so no pipe is scanned and both pipe levels
			// and the progress steps for pipes are skipped.
			if (manholeRadiuses == null || manholeRadiuses.Count == 0)
				return result;

			var structure = Project.Structure;

			var pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
			var fromIdField = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
			var toIdField = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
			var diameterIdField = pipes.Fields[StructureConstants.Pipes.DIAMETER];
			var fromStartLevelField = pipes.Fields[StructureConstants.Pipes.FROM_LEVEL];
			var fromLevelStatusField = pipes.Fields[StructureConstants.Pipes.FROM_STATUS];
			var toEndLevelField = pipes.Fields[StructureConstants.Pipes.TO_LEVEL];
			var toLevelStatusField = pipes.Fields[StructureConstants.Pipes.TO_STATUS];

			string fieldsList = FOGCursor.MakeFieldsList(pipes, true, false, fromIdField.InternalName, toIdField.InternalName,
																			 diameterIdField.InternalName, fromStartLevelField.InternalName, fromLevelStatusField.InternalName, toEndLevelField.InternalName, toLevelStatusField.InternalName);

			// An empty where clause selects every pipe, since any pipe may touch a qualifying
			// manhole at either end.
			var filter = GdbUtils.CreateQueryFilter(fieldsList, String.Empty);

			try
			{
				using (var cursor = FOGCursor.MakeUpdateCursor(pipes.ESRIFeatureClass, filter))
				{
					var decimalPrecision = structure.Extension.Options.ProjectSettings.NetworkLevelPrecision;

					foreach (IRow row in cursor.Rows)
					{
						bool mod = false;
						var diameter = (double?) GdbUtils.GetRowValue(row, diameterIdField.ESRIIndex);
						var currentFrom = (string) GdbUtils.GetRowValue(row, fromIdField.ESRIIndex);
						if (!String.IsNullOrEmpty(currentFrom))
						{
							double currentRadius;
							// Only IDs already present in the map are raised, so pipes to manholes
							// outside the filter add no entries; a pipe with no diameter leaves
							// the maximum as it was.
							if (diameter.HasValue && manholeRadiuses.TryGetValue(currentFrom, out currentRadius))
								manholeRadiuses[currentFrom] = Math.Max(currentRadius, diameter.Value);

							double currentElevation;
							if (manholeElevation.TryGetValue(currentFrom, out currentElevation))
							{
								// Elevation and Calculated status are set together for an end; the
								// row is marked modified when either end matched.
								GdbUtils.SetRowValue(row, fromLevelStatusField.ESRIIndex, fogMeasurementTypes.Calculated);
								GdbUtils.SetRowValue(row, fromStartLevelField.ESRIIndex, Math.Round(currentElevation, decimalPrecision));
								mod = true;
							}
						}

						var currentTo = (string) GdbUtils.GetRowValue(row, toIdField.ESRIIndex);
						if (!String.IsNullOrEmpty(currentTo))
						{
							double currentRadius;
							if (diameter.HasValue &&
								manholeRadiuses.TryGetValue(currentTo, out currentRadius))
								manholeRadiuses[currentTo] = Math.Max(currentRadius, diameter.Value);

							double currentElevation;
							if (manholeElevation.TryGetValue(currentTo, out currentElevation))
							{
								GdbUtils.SetRowValue(row, toLevelStatusField.ESRIIndex, fogMeasurementTypes.Calculated);
								GdbUtils.SetRowValue(row, toEndLevelField.ESRIIndex, Math.Round(currentElevation, decimalPrecision));
								mod = true;
							}
						}

						// A pipe touching two qualifying manholes is written and counted once, not
						// twice.
						if (mod)
						{
							cursor.UpdateCurrent();
							result++;
						}

						progressor.Step();
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// The query filter is released here whether or not the scan fails.
				CommonUtils.ReleaseComObject(filter);
			}

			return result;
		}
	}
}
