namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Text;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [RULES] расширенного набора параметров управления
    /// </summary>
    internal sealed class ExportedRulesSection : ExportedSection
    {
        /// <summary>
        /// Конструктор объектов ExportedRulesSection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedRulesSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Rules,
                   EpanetStructureConstants.Simulation.ELEMENT_NAME,
                   new FOGEpanetInpField(null, 0,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       EpanetStructureConstants.Simulation.ELEMENT_NAME,
                       EpanetStructureConstants.Simulation.RULE_BASED_CONTROLS)))
        {
            // Rules are written without the section caption.
            this.WriteSectionCaption = false;
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(EpanetStructureConstants.Simulation.ELEMENT_NAME,
                new ExportedSection.QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME,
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

            IFogElement fogElement = this.m_calveNia.Structure[MainTableName];
            using (FOGCursor fogCursorRows = FOGCursor.MakeSearchCursor(fogElement.ESRITable, null, true))
            {
                // Only the first simulation row is read; any later rows are ignored.
                if (fogCursorRows.GetNext())
                {
                    string rowBasedControlsField = GdbUtils.GetRowBlobValueAsString(fogCursorRows.CurrentRow,
                        fogElement.Fields.FindESRIIndex(
                            EpanetStructureConstants.Simulation.RULE_BASED_CONTROLS));

                    // The stored text is split into lines, blank lines are dropped, and each line
                    // is trimmed and written with a single leading space.
                    string[] values = (rowBasedControlsField ?? string.Empty).Split(
                            Environment.NewLine.ToCharArray(), 
                            StringSplitOptions.RemoveEmptyEntries);

                    // удаление пустых строк
                    for (int i = 0; i < values.Length; i++)
                    {
                        strBuilder.AppendFormat(" {0}", values[i].Trim()).AppendLine();
                    }
                }
            }

            return strBuilder.ToString();
        }
    }
}
