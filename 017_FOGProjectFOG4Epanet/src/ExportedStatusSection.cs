/*
 * Builds the EPANET status section from three link tables: valves, pumps and control valves. The
 * constructor replaces the base query entries with one filter per table. Only closed valves, pumps
 * that are closed or have a speed set, and control valves whose fixed status is above Open are
 * read. UpdateRows turns each table's rows into id and status pairs keyed by link id, and the
 * first entry for an id wins.
 */
using System.Collections.Generic;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet;

namespace FOG.Project.FOG4Epanet {
	/// <summary>
	/// Both INP columns map to several tables; Status/Setting lists two pump fields, but UpdateRows
	/// reads only the initial status.
	/// </summary>
	internal sealed class ExportedStatusSection : ExportedSection {

		#region Constructors

		public ExportedStatusSection(ICalveNia calveNia) : base(calveNia, InputSections.Status, EpanetStructureConstants.Valves.ELEMENT_NAME,
			new FOGEpanetInpField("Link", 32, new KeyValuePair<string, string>(EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.VALVE_ID),
				new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, StructureConstants.Pumps.PUMP_ID),
				new KeyValuePair<string, string>(EpanetStructureConstants.ControlValves.ELEMENT_NAME, EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID)),
			new FOGEpanetInpField("Status/Setting", 12, new KeyValuePair<string, string>(EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.STATUS),
				new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.Pumps.INITIAL_STATUS), 
				new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.Pumps.PUMP_SPEED),
				new KeyValuePair<string, string>(EpanetStructureConstants.ControlValves.ELEMENT_NAME, EpanetStructureConstants.ControlValves.FIXED_STATUS))) {
			m_queryFiltersData.Clear();

			//International things. Don't try to change values in database. No need to in this case.
			IFogElement valves = m_calveNia.Structure[EpanetStructureConstants.Valves.ELEMENT_NAME];
			string valveStatusField = valves.Fields.FindESRIName(EpanetStructureConstants.Valves.STATUS);
			// Compares the stored integer against the enum value, so only valves whose status
			// holds the Closed value are read.
			string valveStatusFilter = string.Format("{0} IS NOT NULL AND {0}={1}", valveStatusField, (int)CheckValveTypes.Closed);
			m_queryFiltersData.Add(EpanetStructureConstants.Valves.ELEMENT_NAME, 
				new ExportedSection.QueryFilterData(EpanetStructureConstants.Valves.ELEMENT_NAME, valveStatusFilter, null));

			//International things. Don't try to change values in database. No need to in this case.
			IFogElement pumps = m_calveNia.Structure[StructureConstants.Pumps.ELEMENT_NAME];
			string pumpStatusField = pumps.Fields.FindESRIName(EpanetStructureConstants.Pumps.INITIAL_STATUS);
			string pumpSpeedField = pumps.Fields.FindESRIName(EpanetStructureConstants.Pumps.PUMP_SPEED);
			// A pump is read when its status is Closed or when any speed is set; a pump picked
			// only by its speed and with an empty status adds no row in UpdateRows.
			string pumpStatusFilter = string.Format("({0} IS NOT NULL AND {0}={1}) OR ({2} IS NOT NULL)", pumpStatusField, (int)CheckValveTypes.Closed, pumpSpeedField);
			m_queryFiltersData.Add(StructureConstants.Pumps.ELEMENT_NAME, 
				new ExportedSection.QueryFilterData(StructureConstants.Pumps.ELEMENT_NAME, pumpStatusFilter, null));

			//International things. Don't try to change values in database. No need to in this case.
			IFogElement ctrlValves = m_calveNia.Structure[EpanetStructureConstants.ControlValves.ELEMENT_NAME];
			string ctrlValveStatusField = ctrlValves.Fields.FindESRIName(EpanetStructureConstants.ControlValves.FIXED_STATUS);
			// Control valves are read when their fixed status is numerically greater than Open, so
			// Open and any lower values are left out.
			string ctrlValveStatusFilter = string.Format("{0} IS NOT NULL AND {0}>{1}", ctrlValveStatusField, (int)CheckValveTypes.Open);
			m_queryFiltersData.Add(EpanetStructureConstants.ControlValves.ELEMENT_NAME, 
				new ExportedSection.QueryFilterData(EpanetStructureConstants.ControlValves.ELEMENT_NAME, ctrlValveStatusFilter, null));
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// For each table value whose id key is present, adds [id, status] to inpRows unless that
		/// id is already there, so whichever table supplies an id first keeps it. Rows with an
		/// empty status are skipped. Table names are compared ordinally and case-sensitively, and
		/// any other table adds nothing. Null arguments or an empty table name leave inpRows
		/// unchanged.
		/// </summary>
		protected override void UpdateRows(string tableName, IDictionary<string, string[]> inpRows, IList<IDictionary<string, string>> tableValues) {
			if (inpRows == null || tableValues == null || string.IsNullOrEmpty(tableName)) {
				return;
			}
			foreach (IDictionary<string, string> dictionary in tableValues) {
				if (tableName == EpanetStructureConstants.Valves.ELEMENT_NAME) {
					string id;
					if (dictionary.TryGetValue(EpanetStructureConstants.Valves.VALVE_ID, out id)) {
						if (!inpRows.ContainsKey(id)) {
							// The status key is read with the indexer, so it must be present in
							// each valve row that has an id.
							string status = dictionary[EpanetStructureConstants.Valves.STATUS];
							if (!string.IsNullOrEmpty(status)) {
								inpRows.Add(id, new string[] { id, status });
							}
						}
					}
				} else if (tableName == EpanetStructureConstants.ControlValves.ELEMENT_NAME) {
					string id;
					if (dictionary.TryGetValue(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID, out id)) {
						if (!inpRows.ContainsKey(id)) {
							string status = dictionary[EpanetStructureConstants.ControlValves.FIXED_STATUS];
							if (!string.IsNullOrEmpty(status)) {
								inpRows.Add(id, new string[] { id, status });
							}
						}
					}
				} else if (tableName == StructureConstants.Pumps.ELEMENT_NAME) {
					string id;
					if (dictionary.TryGetValue(StructureConstants.Pumps.PUMP_ID, out id)) {
						if (!inpRows.ContainsKey(id)) {
							// Pumps take only the initial status; the speed value is not written
							// by this method.
							string status = dictionary[EpanetStructureConstants.Pumps.INITIAL_STATUS];
							if (!string.IsNullOrEmpty(status)) {
								inpRows.Add(id, new string[] { id, status });
							}
						}
					}
				}
			}
		}

		#endregion

	}
}
