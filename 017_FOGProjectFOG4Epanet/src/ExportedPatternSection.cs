/*
 * Writes the patterns section from the Pattern objects in the inherited Patterns dictionary, one
 * line per pattern, each produced by Pattern.ToString. The constructor declares an ID field of
 * width 32 and six value fields of width 12, all mapped to the time-series SHAPE.Y column. Only
 * the first value field is labelled Multipliers; the other five are unlabelled. It also registers
 * an unfiltered query on the time-series table. GetSectionText itself reads neither these fields
 * nor the query, so the line layout depends entirely on Pattern.ToString.
 */
namespace FOG.Project.FOG4Epanet
{
    using System.Text;
    using FOG.Interfaces;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [PATTERNS] значений паттернов
    /// </summary>
    internal sealed class ExportedPatternSection : ExportedSection
    {
        /// <summary>
        /// Конструктор объектов ExportedPatternSection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedPatternSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Patterns, StructureConstants.TimeSeries.ELEMENT_NAME,
                   new FOGEpanetInpField("ID", 32,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       StructureConstants.TimeSeries.TIME_SERIES_ID)),
                   new FOGEpanetInpField("Multipliers", 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       "SHAPE.Y")),
                   new FOGEpanetInpField(string.Empty, 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       "SHAPE.Y")),
                   new FOGEpanetInpField(string.Empty, 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       "SHAPE.Y")),
                   new FOGEpanetInpField(string.Empty, 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       "SHAPE.Y")),
                   new FOGEpanetInpField(string.Empty, 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       "SHAPE.Y")),
                   new FOGEpanetInpField(string.Empty, 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       StructureConstants.TimeSeries.ELEMENT_NAME,
                       "SHAPE.Y")))
        {
            // The template has a single placeholder, so each comment line carries one value, for
            // example ";Daily demand".
            this.EveryRowCommentTemplate = ";{0}";

            // Inherited filters are replaced with one entry for the time-series table that has no
            // where clause.
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(StructureConstants.TimeSeries.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(StructureConstants.TimeSeries.ELEMENT_NAME,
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

            // When Patterns is null, the section text is an empty string.
            if (this.Patterns != null)
            {
                // Lines follow the enumeration order of the dictionary's Values, with no sorting
                // by ID.
                foreach (Pattern pattern in this.Patterns.Values)
                {
                    // AppendLine ends each pattern's text with a line break, so consecutive
                    // patterns never share a line.
                    strBuilder.AppendLine(pattern.ToString());
                }
            }

            return strBuilder.ToString();
        }
    }
}
