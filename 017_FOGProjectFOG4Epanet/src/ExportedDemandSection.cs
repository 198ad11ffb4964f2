/*
 * Builds the text of the EPANET demands section from several geodatabase tables. GetSectionText
 * first fills three case-insensitive lookups: coefficients per demand zone and category, zone
 * coefficient and zone pattern per catchment, and connection point ids. It then reads the demand
 * node rows and enriches each one from those lookups, so the lookups must be complete before that
 * loop runs. Rows whose junction is not a connection point are dropped. Combined zone patterns are
 * created as needed in the shared Patterns collection. The lines are written per junction id, one
 * fixed-width line per demand row.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet {
	/// <summary>
	/// Uses the base section machinery with the demand node table as its main table; the four
	/// fields declare INP columns and widths, but GetSectionText below formats its lines itself.
	/// </summary>
	internal sealed class ExportedDemandSection : ExportedSection {

		#region Constructors

		public ExportedDemandSection(ICalveNia calveNia)
			: base(calveNia, InputSections.Demands, EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME,
			new FOGEpanetInpField("ID", 32, new KeyValuePair<string, string>(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID)),
			new FOGEpanetInpField("Demand", 12, new KeyValuePair<string, string>(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND)),
			new FOGEpanetInpField("Pattern", 32, new KeyValuePair<string, string>(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.PATTERN_ID)),
			new FOGEpanetInpField("Category", 32, new KeyValuePair<string, string>(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE))) {
			// Clearing first leaves the demand node table, with null filter values, as the only
			// query entry for this section.
			m_queryFiltersData.Clear();
			m_queryFiltersData.Add(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME,
				new ExportedSection.QueryFilterData(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, null, null));
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Exceptions while reading demand zones or catchments are caught and ignored, leaving
		/// those lookups empty or partial, so demands are then exported without zone coefficients
		/// or combined patterns; errors reading connection points or demand nodes reach the caller.
		/// </summary>
		public override string GetSectionText() {
			//geting demand zones' info
			Dictionary<string, Dictionary<string, object>> demandZoneCategoryCoefficients = new Dictionary<string, Dictionary<string, object>>(StringComparer.CurrentCultureIgnoreCase);
			try {
				IFogElement demandZoneTable = m_calveNia.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
				using (FOGCursor cursor = FOGCursor.MakeSearchCursor(demandZoneTable.ESRITable, null, true)) {
					int zoneIndex = demandZoneTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID);
					int typeIndex = demandZoneTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE);
					int coeffIndex = demandZoneTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF);
					foreach (IRow row in cursor.Rows) {
						string zoneID = GdbUtils.GetRowValue(row, zoneIndex) as string;
						string demandType = GdbUtils.GetRowValue(row, typeIndex) as string;
						object demandCoeff = GdbUtils.GetRowValue(row, coeffIndex);
						// Rows without a zone id are skipped; a zone whose rows have no type still
						// gets an empty inner map.
						if (!string.IsNullOrEmpty(zoneID)) {
							Dictionary<string, object> zoneValues;
							if (!demandZoneCategoryCoefficients.TryGetValue(zoneID, out zoneValues)) {
								demandZoneCategoryCoefficients[zoneID] = zoneValues = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
							}
							if (!string.IsNullOrEmpty(demandType)) {
								// Only the first coefficient seen for a zone and type pair is
								// kept; later duplicates, even ones differing only in case, are
								// ignored.
								if (!zoneValues.ContainsKey(demandType)) {
									zoneValues.Add(demandType, demandCoeff);
								}
							}
						}
					}
				}
			} catch (Exception Ex) {
				Ex.GetType();
			}
			// Keyed by catchment id, which demand node rows reference through their demand zone id
			// field.
			Dictionary<string, DemandZoneInfo> demandZoneCoeffs = new Dictionary<string, DemandZoneInfo>(StringComparer.CurrentCultureIgnoreCase);
			{
				try {
					IFogElement catchmentsTable = m_calveNia.Structure[StructureConstants.Catchments.ELEMENT_NAME];
					string fields = FOGCursor.MakeFieldsList(catchmentsTable, true, false, new string[] {
							StructureConstants.Catchments.CATCHMENT_ID,
							EpanetStructureConstants.Catchments.PATTERN_ZONE_ID,
							EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF
						});
					// The filter skips rows with a null id, so info.Id can be used as a dictionary
					// key.
					string filter = string.Format("({0} IS NOT NULL)", catchmentsTable.Fields.IDField.ESRIName);
					IQueryFilter qf = GdbUtils.CreateQueryFilter(fields, filter);
					using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchmentsTable.ESRITable, qf, true)) {
						int idIndex = catchmentsTable.Fields.IDField.ESRIIndex;
						int patternIndex = catchmentsTable.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.PATTERN_ZONE_ID);
						int coeffIndex = catchmentsTable.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF);
						foreach (IRow row in cursor.Rows) {
							// A null coefficient is kept as null here and is replaced by 1 when a
							// junction uses this zone.
							DemandZoneInfo info = new DemandZoneInfo {
								Id = (string)GdbUtils.GetRowValue(row, idIndex),
								PatternId = (string)GdbUtils.GetRowValue(row, patternIndex),
								Coeff = (double?)GdbUtils.GetRowValue(row, coeffIndex)
							};
							// A later row with the same catchment id replaces the earlier one.
							demandZoneCoeffs[info.Id] = info;
						}
					}
					// The query filter is a COM object and is released after the cursor has been
					// disposed.
					CommonUtils.ReleaseComObject(qf);
					qf = null;
				} catch (Exception Ex) {
					Ex.GetType();
				}
			}
			//geting connectionpoints' pipefactors
			Dictionary<string, double?> connectionPoints = new Dictionary<string, double?>(StringComparer.CurrentCultureIgnoreCase);
			{
				// Connection points decide which junctions are exported at all, so a failure of
				// this read is passed on to the caller.
				try {
					IFogElement connections = m_calveNia.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
					string fields = FOGCursor.MakeFieldsList(connections, true, false, new string[] {
							StructureConstants.ConnectionPoints.CONNECTION_POINT_ID,
							EpanetStructureConstants.ConnectionPoints.PIPE_FACTOR
						});
					string filter = string.Format("({0} IS NOT NULL)", connections.Fields.IDField.ESRIName);
					IQueryFilter qf = GdbUtils.CreateQueryFilter(fields, filter);
					using (FOGCursor cursor = FOGCursor.MakeSearchCursor(connections.ESRITable, qf, true)) {
						int idIndex = connections.Fields.IDField.ESRIIndex;
						int factorIndex = connections.Fields.FindESRIIndex(EpanetStructureConstants.ConnectionPoints.PIPE_FACTOR);
						foreach (IRow row in cursor.Rows) {
							string nodeId = (string)GdbUtils.GetRowValue(row, idIndex);
							// Only the keys of this map are consulted in this method; a duplicate
							// id overwrites its factor.
							connectionPoints[nodeId] = (double?)GdbUtils.GetRowValue(row, factorIndex);
						}
					}
					CommonUtils.ReleaseComObject(qf);
					qf = null;
				} catch (Exception) {
					throw;
				}
			}
			StringBuilder sbResult = new StringBuilder();
			JunctionDemandCollection junctionDemands = new JunctionDemandCollection();
			//getting base demand info
			IFogElement demandNodeTable = m_calveNia.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
			// This read has no try block, so an error here goes straight to the caller.
			using (FOGCursor cursor = FOGCursor.MakeSearchCursor(demandNodeTable.ESRITable, null, true)) {
				int iDemandIndex = demandNodeTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
				int iDemandValueIndex = demandNodeTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND);
				int iPatternIndex = demandNodeTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.PATTERN_ID);
				int iDemandTypeIndex = demandNodeTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
				int iDemandZoneIndex = demandNodeTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);
				foreach (IRow row in cursor.Rows) {
					// A null demand value becomes an empty string rather than null.
					JunctionDemand junctionDemand = new JunctionDemand {
						JunctionID = GdbUtils.GetRowValue(row, iDemandIndex) as string,
						Demand = GdbUtils.GetRowValue(row, iDemandValueIndex) ?? string.Empty
					};
					string demandCategory = GdbUtils.GetRowValue(row, iDemandTypeIndex) as string;
					// The "New demand" category, matched ignoring case, is written as an empty
					// category, but the raw category is still used for the coefficient lookup
					// below.
					if (!string.Equals(demandCategory, "New demand", StringComparison.OrdinalIgnoreCase)) {
						junctionDemand.DemandType = demandCategory ?? string.Empty;
					} else {
						junctionDemand.DemandType = string.Empty;
					}
					DemandZoneInfo zoneInfo = null;
					//seeting demand zone
					string demandZoneId = GdbUtils.GetRowValue(row, iDemandZoneIndex) as string;
					// Zone data applies only when the row's zone id names a known catchment;
					// otherwise both coefficients stay unset and zoneInfo stays null, which also
					// disables pattern combining.
					if (!string.IsNullOrEmpty(demandZoneId) && demandZoneCoeffs.TryGetValue(demandZoneId, out zoneInfo)) {
						junctionDemand.DemandZoneID = zoneInfo.Id;
						junctionDemand.DemandZoneCoefficient = zoneInfo.Coeff ?? 1;
						Dictionary<string, object> zoneInfos;
						object categoryCoeff;
						// Needs the zone in the category map and a non-empty category present
						// there, e.g. zone Z1 with category Domestic at 0.8 gives
						// DemandTypeCoefficient 0.8.
						if (demandZoneCategoryCoefficients.TryGetValue(demandZoneId, out zoneInfos)
							&& !string.IsNullOrEmpty(demandCategory) && zoneInfos.TryGetValue(demandCategory, out categoryCoeff)) {
							junctionDemand.DemandTypeCoefficient = categoryCoeff;
						}
					}
					string demandPatternId = GdbUtils.GetRowValue(row, iPatternIndex) as string;
					// A combined pattern is used only when both the row pattern and the zone
					// pattern exist in Patterns. Its name comes from GetComplexName with the zone
					// id. An existing pattern of that name is reused; otherwise one is generated
					// and added to Patterns, so later rows with the same pair reuse it. In every
					// other case the row keeps its own pattern id.
					if (!string.IsNullOrEmpty(demandPatternId) && zoneInfo != null && Patterns != null
						&& !string.IsNullOrEmpty(zoneInfo.PatternId)
						&& Patterns.ContainsKey(demandPatternId) && Patterns.ContainsKey(zoneInfo.PatternId)) {
						Pattern demanPattern = Patterns[demandPatternId];
						string expPatternName = demanPattern.GetComplexName(demandZoneId);
						Pattern expPattern;
						if (Patterns.TryGetValue(expPatternName, out expPattern)) {
							demandPatternId = expPattern.ID;
						} else {
							expPattern = demanPattern.GenerateExportedPattern(demandZoneId, Patterns[zoneInfo.PatternId]);
							demandPatternId = expPattern.ID;
							Patterns.Add(expPattern.ID, expPattern);
						}
					}
					junctionDemand.DemandPatternID = demandPatternId;
					// Demand rows whose junction id is not a connection point are dropped here.
					if (connectionPoints.ContainsKey(junctionDemand.JunctionID)) {
						junctionDemands.Add(junctionDemand);
					}
				}
			}
			connectionPoints.Clear();
			demandZoneCoeffs.Clear();
			demandZoneCategoryCoefficients.Clear();
			//write to result
			Dictionary<string, string> senetiel = new Dictionary<string, string>();
			// The outer loop visits every row, so senetiel records each junction id once its group
			// is written, keeping each group from being printed again.
			foreach (JunctionDemand orig in junctionDemands) {
				JunctionDemandCollection jdema;
				jdema = junctionDemands[orig.JunctionID];

				//оставляем воые строки только в случае когда больше одной строки на один id
				if (jdema.Count > 1 && !senetiel.ContainsKey(orig.JunctionID)) {
					foreach (JunctionDemand jdem in jdema) {
						// Each column is padded or cut to a fixed width: id and pattern to 32,
						// demand to 12, category to 20, e.g. id J1 becomes J1 plus 30 spaces. The
						// demand multiplier is the zone coefficient times the type coefficient,
						// and it is null whenever either factor is null. The category follows a
						// semicolon, which EPANET reads as a comment.
						sbResult.AppendFormat(" {0}\t{1}\t{2}\t;{3}", !string.IsNullOrEmpty(jdem.JunctionID) ? (jdem.JunctionID.PadRight(32).Substring(0,32)): new String(' ',32),  ConvertToString(jdem.Demand, (double?)jdem.DemandZoneCoefficient * (double?)jdem.DemandTypeCoefficient).PadRight(12).Substring(0,12),
							!string.IsNullOrEmpty(jdem.DemandPatternID) ? jdem.DemandPatternID.PadRight(32).Substring(0,32) : new String(' ',32), 
							!string.IsNullOrEmpty(jdem.DemandType) ? jdem.DemandType.PadRight(20).Substring(0, 20) : new String(' ', 20));
						sbResult.AppendLine();
					}
					senetiel.Add(orig.JunctionID, null);
				}
			}



			return sbResult.ToString();
		}

		#endregion

		#region Nested types

		/// <summary>
		/// Per-catchment zone data: Id is the catchment id, Coeff the zone coefficient and
		/// PatternId the zone pattern that is combined with demand patterns.
		/// </summary>
		private sealed class DemandZoneInfo {
			public string Id {
				get;
				set;
			}
			public double? Coeff {
				get;
				set;
			}
			public string PatternId {
				get;
				set;
			}
		}

		#endregion

	}
}
