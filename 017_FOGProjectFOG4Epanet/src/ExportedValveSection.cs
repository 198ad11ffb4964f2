/*
 * Supplies the valves section by combining control-valve attributes (ID, type, setting) with pipe
 * attributes (end nodes, inner diameter, minor loss coefficient). The pipe attributes come only
 * from pipes whose type column equals 3. The constructor registers the fields and filters, and
 * rows are then fetched through GetTableValues. The override lets the base fetch the control-valve
 * rows, then re-reads the control-valve table. It fills each matching row's "Setting" entry from
 * the column that the valve type selects: pressure for PRV, PSV and PBV, flow for FCV, loss
 * coefficient for TCV, and a head-loss curve ID for GPV.
 */
namespace FOG.Project.FOG4Epanet
{
    using System.Collections.Generic;
    using FOG.Common;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [VALVES] управляющих трубопроводных компонентов
    /// </summary>
    internal sealed class ExportedValveSection : ExportedSection
    {
        /// <summary>
        /// Тип клапана: регулятор давления
        /// </summary>
        private const string PRV_Type = "PRV";
        /// <summary>
        /// Тип клапана: контроль давления
        /// </summary>
        private const string PSV_Type = "PSV";
        /// <summary>
        /// Тип клапана: снижение давления
        /// </summary>
        private const string PBV_Type = "PBV";
        /// <summary>
        /// Тип клапана: регулятор расхода
        /// </summary>
        private const string FCV_Type = "FCV";
        /// <summary>
        /// Тип клапана: дроссельный клапан
        /// </summary>
        private const string TCV_Type = "TCV";
        /// <summary>
        /// Тип клапана: клапан общего назначения
        /// </summary>
        private const string GPV_Type = "GPV";
        /// <summary>
        /// Конструктор объектов ExportedValveSection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedValveSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Valves,
                   EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                   new FOGEpanetInpField("ID", 32,
                       new KeyValuePair<string, string>(
                       EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                       EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID)),
                   new FOGEpanetInpField("Node1", 32,
                       new KeyValuePair<string, string>(
                       StructureConstants.Pipes.ELEMENT_NAME,
                       StructureConstants.Pipes.FROM_MANHOLE_ID)),
                   new FOGEpanetInpField("Node2", 32,
                       new KeyValuePair<string, string>(
                       StructureConstants.Pipes.ELEMENT_NAME,
                       StructureConstants.Pipes.TO_MANHOLE_ID)),
                   new FOGEpanetInpField("Diameter", 12,
                       new KeyValuePair<string, string>(
                       StructureConstants.Pipes.ELEMENT_NAME,
                       EpanetStructureConstants.Pipes.INNER_DIAMETER)),
                   new FOGEpanetInpField("Type", 4, 
                       new KeyValuePair<string, string>(
                         EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                         EpanetStructureConstants.ControlValves.VALVE_TYPE)),
                   new FOGEpanetInpField("Setting", 12,
                       new KeyValuePair<string, string>(
                         EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                        "Setting")),
                   new FOGEpanetInpField("MinorLoss", 12,
                       new KeyValuePair<string, string>(
                       StructureConstants.Pipes.ELEMENT_NAME,
                       EpanetStructureConstants.Pipes.LOSS_COEFF)))
        {
            // Inherited filters are replaced, and control valves are read with no where clause.
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(
                EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(
                    EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                    null, null));

            // The pipes element must exist when the section is constructed, because its type
            // column is resolved here.
            IFogElement fogElement = this.m_calveNia.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string geodatabaseFieldName = fogElement.Fields.FindESRIName(StructureConstants.Pipes.TYPE);
            // This produces "<type column>=3", so only pipes with type value 3 take part. The
            // number is written unquoted.
            string queryFilter = string.Format(
                "{0}={1}", geodatabaseFieldName, 3);

            // The filter is keyed by the element's InternalName rather than a constant, and it
            // also carries the pipe face-ID column name.
            this.m_queryFiltersData.Add(
                fogElement.InternalName,
                new ExportedSection.QueryFilterData(
                    fogElement.InternalName,
                    queryFilter,
                    new string[] { fogElement.Fields.FaceIDFieldName }));
        }

        /// <summary>
        /// Получить коллекцию словарей значений полей объектов данного 
        /// типа. Переопределяется метод, позволяющий перед возвратом 
        /// данных установить значение поля "Setting" в зависимости от типа
        /// клапана таблицы EpanetStructureConstants.ControlValves.ELEMENT_NAME
        /// </summary>
        /// <param name="fogTableName">Внутреннее имя таблицы для которой 
        /// нужно получить значения записей в виде коллекции словарей</param>
        /// <returns>Коллеция словарей со значениями полей таблиц</returns>
        protected override IList<IDictionary<string, string>> GetTableValues(string fogTableName)
        {
            // The base class builds the row dictionaries first, and this override only adjusts
            // them.
            IList<IDictionary<string, string>> valuesDictionaryList = base.GetTableValues(fogTableName);

            // Only a non-empty result for the control-valves table is post-processed. Every other
            // table, and a null or empty list, is returned exactly as the base produced it.
            if ((valuesDictionaryList != null) &&
                (valuesDictionaryList.Count > 0) &&
                (fogTableName == EpanetStructureConstants.ControlValves.ELEMENT_NAME))
            {
                IFogElement fogElement = this.m_calveNia.Structure[fogTableName];
                IFogField fogFaceIDField = fogElement.Fields.FaceIDField;
                // The workspace must implement ISQLSyntax, otherwise this cast throws
                // InvalidCastException.
                ISQLSyntax syntax = (ISQLSyntax)fogElement.Workspace;
                // The backend's own name for the character-length function is used, so the where
                // clause matches the database holding the workspace.
                string lengthFunctionName = syntax.GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
                // This selects only valves with a non-empty face ID, for example "(LEN(<face ID
                // column>)>0)" on a backend whose length function is LEN.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty,
                    string.Format("({0}({1})>0)", lengthFunctionName, fogFaceIDField.ESRIName));

                using (FOGCursor fogCursorRows = FOGCursor.MakeSearchCursor(fogElement.ESRITable, queryFilter, true))
                {
                    foreach (IRow rowBuffer in fogCursorRows.Rows)
                    {
                        // This ID is compared below while ignoring case, so "v1" in the table
                        // matches "V1" in a dictionary.
                        string tableRowControlValveId =
                            (string)GdbUtils.GetRowValue(rowBuffer,
                                fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID));

                        // Every dictionary is scanned for each table row, so the work grows with
                        // the number of rows times the number of dictionaries.
                        for (int i = 0; i < valuesDictionaryList.Count; i++)
                        {
                            IDictionary<string, string> dictionaryValuesRow = valuesDictionaryList[i];
                            string dictionaryValuesRowId;
                            // сравниваем строки таблиц и словаря с соответствующими ID
                            if ((dictionaryValuesRow != null) &&
                                dictionaryValuesRow.TryGetValue(
                                    EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID,
                                    out dictionaryValuesRowId) && 
                                (string.Compare(tableRowControlValveId, dictionaryValuesRowId, true) == 0))
                            {
                                string valveType;
                                // A missing or null type leaves this dictionary unchanged. The
                                // break ends the scan, and processing moves to the next table row.
                                if (!dictionaryValuesRow.TryGetValue(EpanetStructureConstants.ControlValves.VALVE_TYPE, out valveType) ||
                                    (valveType == null))
                                {
                                    break;
                                }

                                object settingFieldValue;
                                // The type is upper-cased with the invariant culture, so "prv" and
                                // "Prv" both select the PRV pressure column.
                                switch (valveType.ToUpperInvariant())
                                {
                                    case PRV_Type:
                                        settingFieldValue = GdbUtils.GetRowValue(rowBuffer, 
                                            fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.PRV_PRESSURE));
                                        break;
                                    case PSV_Type:
                                        settingFieldValue = GdbUtils.GetRowValue(rowBuffer,
                                            fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.PSV_PRESSURE));
                                        break;
                                    case PBV_Type:
                                        settingFieldValue = GdbUtils.GetRowValue(rowBuffer,
                                            fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.PBV_PRESSURE));
                                        break;
                                    case FCV_Type:
                                        settingFieldValue = GdbUtils.GetRowValue(rowBuffer,
                                            fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.FCV_FLOW));
                                        break;
                                    case TCV_Type:
                                        settingFieldValue = GdbUtils.GetRowValue(rowBuffer,
                                            fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.TCV_LOSS_COEFF));
                                        break;
                                    case GPV_Type:
                                        // For GPV, a null curve ID becomes an empty string, so
                                        // Setting is still written, as empty text, instead of
                                        // being skipped.
                                        settingFieldValue = (GdbUtils.GetRowValue(rowBuffer,
                                            fogElement.Fields.FindESRIIndex(EpanetStructureConstants.ControlValves.GPV_HEAD_LOSS_CURVE_ID)) as string) ?? string.Empty;
                                        break;
                                    default:
                                        // An unrecognised type yields null, which the check below
                                        // treats as nothing to write.
                                        settingFieldValue = null;
                                        break;
                                }

                                // A null setting, whether from an unknown type or a null column
                                // value, leaves the dictionary's existing Setting entry in place.
                                if (settingFieldValue == null)
                                {
                                    break;
                                }
                                // The Setting entry is overwritten or added with ConvertToString's
                                // text. For example, a PRV valve reads its PRV pressure column,
                                // and that value's text becomes the setting.
                                dictionaryValuesRow["Setting"] =
                                    ConvertToString(settingFieldValue);
                                // Only the first dictionary with a matching ID is updated; later
                                // dictionaries with the same ID keep their base values.
                                break;
                            }
                        }
                    }
                }
                // The COM query filter is released only after the using block has disposed the
                // cursor that used it.
                CommonUtils.ReleaseComObject(queryFilter);
            }

            // The same list instance the base produced is returned, with its Setting entries
            // changed in place.
            return valuesDictionaryList;
        }
    }
}
