/*
 * Builds the simple-controls text by reading control statements stored as text in blob columns and
 * writing them out one trimmed statement per line. The constructor declares one output field that
 * maps two tables, the simulation table and the simple-controls table, to one column each. It also
 * replaces the inherited query filters with an unfiltered entry for each of those tables.
 * GetSectionText reads every row of both tables in turn and concatenates their statements.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Text;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [CONTROLS] операторов простого управления
    /// </summary>
    internal sealed class ExportedControlSection : ExportedSection
    {
        /// <summary>
        /// Конструктор объектов ExportedControlSection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedControlSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Controls, EpanetStructureConstants.Simulation.ELEMENT_NAME,
                   new FOGEpanetInpField(null, 0,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       EpanetStructureConstants.Simulation.ELEMENT_NAME,
                       EpanetStructureConstants.Simulation.SIMPLE_CONTROLS),
                       new System.Collections.Generic.KeyValuePair<string, string>(
                        EpanetStructureConstants.SimpleControls.ELEMENT_NAME,
                        EpanetStructureConstants.SimpleControls.STATEMENTS)))
        {
            this.WriteSectionCaption = false;
            // Inherited filters are discarded, so only the two tables registered below are
            // queried, both with no where clause.
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(EpanetStructureConstants.Simulation.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME,
                    null, null));
            this.m_queryFiltersData.Add(EpanetStructureConstants.SimpleControls.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(EpanetStructureConstants.SimpleControls.ELEMENT_NAME,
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
            // m_inpFields[0] is the only field the constructor declares. Its FOGTableFieldsNames
            // maps each table name to a list of column names, and only the first column of each
            // list is read below.
            foreach (var tableNameColumnNameCollectionPair in
                this.m_inpFields[0].FOGTableFieldsNames)
            {
                // Any exception while handling one table, from the table lookup, the cursor or the
                // blob read, is swallowed. That table then adds no lines, and the loop moves on to
                // the next table.
                try
                {
                    IFogElement fogElement = this.m_calveNia.Structure[tableNameColumnNameCollectionPair.Key];
                    // A null filter is passed for the table, and the using block disposes the
                    // cursor even when reading throws.
                    using (FOGCursor fogCursorRows = FOGCursor.MakeSearchCursor(fogElement.ESRITable, null, true))
                    {
                        foreach (IRow row in fogCursorRows.Rows)
                        {
                            string resultString = GdbUtils.GetRowBlobValueAsString(row,
                                fogElement.Fields.FindESRIIndex(
                                    tableNameColumnNameCollectionPair.Value[0]));

                            // A null blob becomes an empty string and yields no lines. The text is
                            // split on each character of Environment.NewLine separately, and empty
                            // entries are removed, so "A 1 OPEN\r\n\r\nB 2 CLOSED" gives exactly
                            // two entries.
                            string[] values = (resultString ?? string.Empty).Split(
                                Environment.NewLine.ToCharArray(),
                                StringSplitOptions.RemoveEmptyEntries);

                            // удаление пустых строк
                            for (int i = 0; i < values.Length; i++)
                            {
                                // Each statement is trimmed and written with one leading space, so
                                // "  LINK 5 CLOSED " becomes " LINK 5 CLOSED". A line that holds
                                // only spaces survives the split and comes out as a lone space.
                                strBuilder.AppendFormat(" {0}", values[i].Trim()).AppendLine();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return strBuilder.ToString();
        }
    }
}
