/*
 * Moves one vertex of a cross-section point table to new coordinates and returns the command that
 * undoes the move. Do reads the table through the inherited TableValues and swaps the point at the
 * stored index for the new one. It then returns another move command for the same index whose
 * target is the original point. When that returned command runs, it captures the then-current
 * point the same way, so undo and redo can keep alternating.
 */
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда перемещения вершины профиля
    /// </summary>
    public sealed class FogMoveCrossSectionVertexCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        /// <summary>
        /// Индекс перемещаемой вершины
        /// </summary>
        private readonly int m_vertexIndex;
        /// <summary>
        /// Оригинальные координаты вершины
        /// </summary>
        private IFogCrossSectionTablePoint m_originCoordinates;
        /// <summary>
        /// Новые координаты точки
        /// </summary>
        private readonly IFogCrossSectionTablePoint m_newCoordinates;
        /// <summary>
        /// Leaves the original coordinates unset, so Do reads them from the table when it first
        /// runs.
        /// </summary>
        public FogMoveCrossSectionVertexCommand(int index, IFogCrossSectionTablePoint newCoordinates, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_vertexIndex = index;
            m_newCoordinates = newCoordinates;
        }
        /// <summary>
        /// Конструктор для отмены действия
        /// </summary>
        /// <param name="index"></param>
        /// <param name="originCoordinates"></param>
        /// <param name="newCoordinates"></param>
        /// <param name="crossingSection"></param>
        public FogMoveCrossSectionVertexCommand(int index, IFogCrossSectionTablePoint originCoordinates, IFogCrossSectionTablePoint newCoordinates, IFogTableBasedSpecialItem crossingSection)
            : this(index, newCoordinates, crossingSection)
        {
            // With the original coordinates preset, Do does not read them from the table, and the
            // undo command it returns restores exactly this point.
            m_originCoordinates = originCoordinates;
        }
        #region IBeCommand Members
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <returns>Команда отмены</returns>
        public IDoCommand Do()
        {
            ITableValues values = TableValues;
            // If the table is missing or the index is not below PointCount, nothing changes and Do
            // returns null instead of an undo command.
            if (values != null
                && values.PointCount > m_vertexIndex)
            {
                if (m_originCoordinates == null)
                {
                    // Only the first run captures the old point. The cast assumes the table holds
                    // cross-section points.
                    m_originCoordinates = (IFogCrossSectionTablePoint)(values.GetValue(m_vertexIndex));
                }
                // Removing and then inserting at the same index keeps the point count and the
                // positions of every other point unchanged.
                values.RemoveValue(m_vertexIndex);
                values.InsertValue(m_vertexIndex, m_newCoordinates);
                return new FogMoveCrossSectionVertexCommand(m_vertexIndex, m_originCoordinates, m_tableBasedItem);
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
                    // The name is formatted once from the target X, Y and the vertex index, then
                    // cached in the inherited m_commandName.
                    m_commandName = string.Format(Resources.COMMAND_MOVE_VERTEX_TEMPLATE_XYINDEX, m_newCoordinates.X, m_newCoordinates.Y, m_vertexIndex);
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
