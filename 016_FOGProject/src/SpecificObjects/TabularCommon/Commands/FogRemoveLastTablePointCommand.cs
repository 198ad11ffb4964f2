/*
 * Removes the final point of any table-based item and returns a command that appends it again. It
 * works like the cross-section variant but keeps the point as a plain IFogSpecialTablePoint with
 * no cast. An empty or absent table leaves nothing to do, and Do returns null.
 */
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда удаления последней вершины профиля
    /// </summary>
    public sealed class FogRemoveLastTablePointCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        public FogRemoveLastTablePointCommand(
            IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
        }
        #region IBeCommand Members
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <returns>Команда отмены</returns>
        public IDoCommand Do()
        {
            ITableValues values = TableValues;
            if (values != null
                && values.PointCount > 0)
            {
                // The point is taken before removal, while PointCount - 1 still addresses it.
                IFogSpecialTablePoint coordinates = values.GetValue(values.PointCount - 1);
                values.RemoveValue(values.PointCount - 1);
                // The undo command only appends, which restores the original order because the
                // point came from the end.
                return new FogAddTablePointCommand(coordinates, m_tableBasedItem);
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
                    // Shares its resource text with the cross-section variant that removes the
                    // last vertex.
                    m_commandName = Resources.COMMAND_REMOVE_LAST_VERTEX;
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
