/*
 * Deletes one vertex of a cross-section table by index and returns a command that restores it to
 * the same place. After the removal, Do compares the index with the new point count. If they are
 * equal, the point was the last one and an append command is enough; otherwise the returned
 * command inserts the point back at its old index.
 */
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда удаления вершины профиля
    /// </summary>
    public sealed class FogRemoveCrossSectionVertexCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        /// <summary>
        /// Индекс точки для удаления
        /// </summary>
        private readonly int m_index;
        public FogRemoveCrossSectionVertexCommand(int index, IFogTableBasedSpecialItem tableBasedItem)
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
            // An index not below PointCount leaves the table untouched and returns null.
            if (values != null
                && values.PointCount > m_index)
            {
                // The point is read before removal so the undo command can carry it. The cast
                // assumes cross-section points.
                var point = (IFogCrossSectionTablePoint)(values.GetValue(m_index));
                values.RemoveValue(m_index);
                // Example: with 5 points, removing index 4 leaves 4 points, so the index equals
                // the count and the undo appends. Removing index 2 also leaves 4 points, but the
                // index differs, so the undo inserts at 2.
                if (m_index == values.PointCount)
                    return new FogAddCrossSectionVertexCommand(point, m_tableBasedItem);
                else
                    return new FogInsertOrAddCrossSectionVertexCommand(point, m_index, m_tableBasedItem);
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
                    // The cached name includes only the index, not the coordinates of the removed
                    // point.
                    m_commandName = string.Format(Resources.COMMAND_REMOVE_VERTEX_TEMPLATE_INDEX, m_index);
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
