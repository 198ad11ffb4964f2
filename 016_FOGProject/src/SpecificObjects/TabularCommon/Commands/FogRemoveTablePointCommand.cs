/*
 * Deletes the point at a given index of any table-based item and returns a command that restores
 * it. If the removed point was the last one, the undo appends it; otherwise the undo inserts it
 * back at its former index. Points stay as plain IFogSpecialTablePoint values, so no particular
 * point type is required.
 */
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда удаления вершины профиля
    /// </summary>
    public sealed class FogRemoveTablePointCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        /// <summary>
        /// Индекс точки для удаления
        /// </summary>
        private readonly int m_index;
        public FogRemoveTablePointCommand(int index, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_index = index;
        }
        #region IBeCommand
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <returns>Команда отмены</returns>
        public IDoCommand Do()
        {
            ITableValues values = TableValues;
            // Returns null, with no undo command, when the table is missing or the index is not
            // below PointCount.
            if (values != null
                && values.PointCount > m_index)
            {
                IFogSpecialTablePoint point = values.GetValue(m_index);
                values.RemoveValue(m_index);
                // The comparison uses the count after removal. Example: 3 points, index 2 → count
                // 2 → append; index 0 → count 2 → insert at 0.
                if (m_index == values.PointCount)
                    return new FogAddTablePointCommand(point, m_tableBasedItem);
                else
                    return new FogInsertOrAddTablePointCommand(point, m_index, m_tableBasedItem);
            }
            return null;
        }
        /// <summary>
        /// Название команды
        /// </summary>
        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                {
                    // Built once from the stored index and cached in the inherited field.
                    m_commandName = string.Format(Resources.COMMAND_REMOVE_VERTEX_TEMPLATE_INDEX, m_index);
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
