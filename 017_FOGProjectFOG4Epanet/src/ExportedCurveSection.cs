/*
 * Writes the curves section from the project's tabular data objects, not from geodatabase rows.
 * Once the collection loads, each object gives a comment header naming its type and description.
 * One line per data row follows, using the object's name as ID and the first two numbers of the
 * row as X and Y. The three declared fields give the widths used when writing: 32 for the ID and
 * 12 for each value.
 */
namespace FOG.Project.FOG4Epanet
{
    using System.Text;
    using FOG.Interfaces;
    using static FOG.Interfaces.StructureConstants;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [CURVES] табличек кривых
    /// </summary>
    internal sealed class ExportedCurveSection : ExportedSection
    {
        /// <summary>
        /// Конструктор объектов ExportedCurveSection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedCurveSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Curves, TabularData.ELEMENT_NAME,
                   new FOGEpanetInpField("ID", 32,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       TabularData.ELEMENT_NAME,
                       TabularData.CURVE_ID)),
                   new FOGEpanetInpField("X-Value", 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       TabularData.ELEMENT_NAME,
                       "SHAPE.X")),
                   new FOGEpanetInpField("Y-Value", 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       TabularData.ELEMENT_NAME,
                       "SHAPE.Y")))
        {
            // This is the header written before each curve's rows: the upper-cased type name, then
            // the description. For example, type name "Pump" and description "Station 1" give
            // ";PUMP: Station 1".
            this.EveryRowCommentTemplate = ";{0}: {1}";

            this.UseEmptyStringBetweenRows = true;
            
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(TabularData.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(TabularData.ELEMENT_NAME,
                    null, null));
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

            IFOGSpecificObjectsCollection tabularDataCollection = this.m_calveNia.Structure.TabularData;

            // If the collection fails to load, the section text is an empty string.
            if (tabularDataCollection.Load())
            {
                // The keys are the identifiers passed to Get below, and the values are the names
                // written in the ID column of every row of that curve.
                System.Collections.Generic.IDictionary<int, string> tabularDataTableNamesDict =
                    tabularDataCollection.GetListNames();

                foreach (var tabularDataPair in tabularDataTableNamesDict)
                {
                    IFOGSpecificObject tabularDataObject = tabularDataCollection.Get(tabularDataPair.Key);

                    IFOGSpecificObjectTable tabularDataTable = tabularDataObject.Table;

                    // RenderingType is cast to EpanetTabularDataType to look up the type's name,
                    // which is upper-cased before it goes into the header.
                    strBuilder.AppendFormat(this.EveryRowCommentTemplate, 
                        EpanetInpFileUtils.TabularDataNames.GetByTypeSynonym(
                            (EpanetTabularDataType)tabularDataObject.RenderingType).ToUpper(), 
                        tabularDataObject.Description).AppendLine();

                    // A table with zero rows produces only its header line.
                    for (int iRowDataValues = 0; iRowDataValues != tabularDataTable.RowCount; iRowDataValues++)
                    {
                        double[] rowData = tabularDataTable.Get(iRowDataValues);
                        // Rows with fewer than two values are skipped, and any values after the
                        // second are ignored.
                        if (rowData.Length > 1)
                        {
                            // Each column is padded and then cut to its exact width. A
                            // 40-character name keeps only its first 32 characters, and "C1" gets
                            // 30 trailing spaces. Tabs separate the three columns.
                            strBuilder.AppendFormat(" {0}\t{1}\t{2}",
                                tabularDataPair.Value.PadRight(32).Substring(0, 32),
                                ConvertToString(rowData[0]).PadRight(12).Substring(0, 12),
                                ConvertToString(rowData[1]).PadRight(12).Substring(0, 12))
                                .AppendLine();
                        }
                    }
                }
            }

            return strBuilder.ToString();
        }
    }
}
