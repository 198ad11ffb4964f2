/*
 * Produces the energy section from two tables. From the simulation table it takes the global
 * price, pattern, efficiency and demand charge. From the pumps table it takes each pump's price,
 * price pattern and efficiency curve. The constructor declares one output field per value and one
 * query filter per table; the pump filter keeps only pumps with at least one of the three values
 * set. GetSectionText fetches each table's rows as column-to-string dictionaries and writes one
 * line per non-empty value, choosing between a global line and a pump line by the field's alias.
 */
namespace FOG.Project.FOG4Epanet
{
    using System.Collections.Generic;
    using System.Text;
    using FOG.Common;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [ENERGY] параметров для расчета стоимости энергии, потребляемой насосами
    /// </summary>
    internal sealed class ExportedEnergySection : ExportedSection
    {
        /// <summary>
        /// Конструктор объектов ExportedEnergySection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedEnergySection(ICalveNia calveNia)
            : base(calveNia, InputSections.Energy, EpanetStructureConstants.Simulation.ELEMENT_NAME,
                   new FOGEpanetInpField("Global Price", 21,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       EpanetStructureConstants.Simulation.ELEMENT_NAME,
                       EpanetStructureConstants.Simulation.GLOBAL_PRICE)),
                   new FOGEpanetInpField("Global Pattern", 21,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       EpanetStructureConstants.Simulation.ELEMENT_NAME,
                       EpanetStructureConstants.Simulation.GLOBAL_PATTERN)),
                   new FOGEpanetInpField("Global Efficiency", 21,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       EpanetStructureConstants.Simulation.ELEMENT_NAME,
                       EpanetStructureConstants.Simulation.GLOBAL_EFFICIENCY)),
                   new FOGEpanetInpField("Demand Charge", 21,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       EpanetStructureConstants.Simulation.ELEMENT_NAME,
                       EpanetStructureConstants.Simulation.DEMAND_CHARGE)),
                   new FOGEpanetInpField("Pump", 5,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.Pumps.ELEMENT_NAME,
                       EpanetStructureConstants.Pumps.ENERGY_PRICE)),
                   new FOGEpanetInpField("Pump", 5,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.Pumps.ELEMENT_NAME,
                       EpanetStructureConstants.Pumps.PRICE_PATTERN)),
                   new FOGEpanetInpField("Pump", 5,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.Pumps.ELEMENT_NAME,
                       EpanetStructureConstants.Pumps.EFFICIENCY_CURVE)))
        {
            this.WriteSectionCaption = false;
            // Inherited filters are replaced, and the simulation table is read with no where
            // clause.
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(EpanetStructureConstants.Simulation.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME,
                    null, null));

            // Pump columns are resolved to geodatabase names here, so the pumps element must exist
            // when the section is constructed.
            IFogElement fogElement = this.m_calveNia.Structure[StructureConstants.Pumps.ELEMENT_NAME];
            string energyPriceGDBFieldName = fogElement.Fields.FindESRIName(
                EpanetStructureConstants.Pumps.ENERGY_PRICE);

            string pumpPatternGDBFieldName = fogElement.Fields.FindESRIName(
                EpanetStructureConstants.Pumps.PRICE_PATTERN);

            string pumpEfficiencyGDBFieldName = fogElement.Fields.FindESRIName(
                EpanetStructureConstants.Pumps.EFFICIENCY_CURVE);

            // The three tests are joined with OR, so a pump with only an efficiency curve still
            // passes and a pump with none of the three values is left out. For columns A, B and C
            // this gives "(A IS NOT NULL) OR (B IS NOT NULL) OR (C IS NOT NULL)".
            string queryFilter = string.Format("({0} IS NOT NULL) OR ({1} IS NOT NULL) OR ({2} IS NOT NULL)",
                energyPriceGDBFieldName, pumpPatternGDBFieldName,
                pumpEfficiencyGDBFieldName);

            this.m_queryFiltersData.Add(StructureConstants.Pumps.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(StructureConstants.Pumps.ELEMENT_NAME,
                    queryFilter,
                    new string[] { StructureConstants.Pumps.PUMP_ID }));
        }
        /// <summary>
        /// Получение текста типа Unicode, в котором содержится выходная строка,
        /// содержащая все данные текущей секции в структуре INP-файла
        /// </summary>
        /// <returns>Строку типа Unicode, затронутую всеми преобразованиями
        /// в процессе работы приложения, с учетом игнорирования столбцов</returns>
        public override string GetSectionText()
        {
            StringBuilder strBuilder = new StringBuilder();

            // Prepares the query filters from the registered filter data before any table is read
            // below.
            CreateQueryFilter();

            // The keys are table internal names. Each table's rows are fetched once and processed
            // in full before the next table.
            foreach (var tableNameColumnNameCollectionPair in m_tableFOGFieldNames)
            {
                // Each row comes back as a dictionary that maps a column name to its value as a
                // string.
                IList<IDictionary<string, string>> tableValuesDictionaryList = GetTableValues(tableNameColumnNameCollectionPair.Key);
                foreach (IDictionary<string, string> tableValuesFieldDictionary in tableValuesDictionaryList)
                {
                    // Every declared field is tested against each row, but only fields mapped to
                    // the current table produce output. Simulation rows therefore yield global
                    // lines, and pump rows yield pump lines.
                    foreach (FOGEpanetInpField fogEpanetInpField in this.m_inpFields)
                    {
                        if (fogEpanetInpField.FOGTableFieldsNames.ContainsKey(tableNameColumnNameCollectionPair.Key))
                        {
                            IList<string> values = fogEpanetInpField.FOGTableFieldsNames[tableNameColumnNameCollectionPair.Key];
                            foreach (string column in values)
                            {
                                if (tableValuesFieldDictionary.ContainsKey(column))
                                {
                                    string tableColumnValueString = tableValuesFieldDictionary[column];
                                    // Null or empty values write nothing, so unset globals and
                                    // unset pump attributes are left out of the section.
                                    if (!string.IsNullOrEmpty(tableColumnValueString))
                                    {
                                        // The output format depends on the alias text, compared
                                        // ignoring case. Any alias other than "Pump" gets the
                                        // global format, so renaming the pump aliases would switch
                                        // them to that format.
                                        if (string.Compare(fogEpanetInpField.Alias, "Pump", true) != 0)
                                        {
                                            // A global line is the alias padded to its field
                                            // length of 21, a tab, then the value, for example "
                                            // Global Price         \t0.12".
                                            strBuilder.AppendFormat(" {0}\t{1}",
                                                fogEpanetInpField.Alias.PadRight(fogEpanetInpField.Length),
                                                tableColumnValueString)
                                                .AppendLine();
                                        }
                                        else
                                        {
                                            // A pump line starts with "Pump " (the alias padded to
                                            // 5), a tab, the pump ID padded or cut to 32, and a
                                            // tab. The row dictionary must hold the literal key
                                            // "PumpID"; if it does not, the indexer throws
                                            // KeyNotFoundException.
                                            strBuilder.AppendFormat(" {0}\t{1}\t",
                                                fogEpanetInpField.Alias.PadRight(fogEpanetInpField.Length),
                                                tableValuesFieldDictionary[
                                                    "PumpID"].PadRight(32).Substring(0, 32));

                                            string pumpVariableName = string.Empty;
                                            // The keyword comes from the column name, and the
                                            // tests run in this order. A name containing both
                                            // "pattern" and "price" is labelled Pattern, and a
                                            // name matching none leaves the keyword empty.
                                            if (column.IndexOf("effic", System.StringComparison.OrdinalIgnoreCase) >= 0)
                                            {
                                                pumpVariableName = "Efficiency";
                                            }
                                            else if (column.IndexOf("pattern", System.StringComparison.OrdinalIgnoreCase) >= 0)
                                            {
                                                pumpVariableName = "Pattern";
                                            }
                                            else if (column.IndexOf("price", System.StringComparison.OrdinalIgnoreCase) >= 0)
                                            {
                                                pumpVariableName = "Price";
                                            }

                                            // The keyword is padded to 10, followed by a tab and
                                            // the value, which completes a line such as " Pump
                                            // \tP1<30 spaces>\tPrice     \t0.08".
                                            strBuilder.AppendFormat(
                                                "{0}\t{1}",
                                                pumpVariableName.PadRight(10),
                                                tableColumnValueString)
                                                .AppendLine();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return strBuilder.ToString();
        }
    }
}
