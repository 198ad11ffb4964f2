/*
 * Removes the final vertex of a cross-section table and returns a command that appends it again.
 * Do reads the last point, removes it and wraps it in a FogAddCrossSectionVertexCommand; an empty
 * or absent table yields null.
 */
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда удаления последней вершины профиля
    /// </summary>
    public sealed class FogRemoveLastCrossSectionVertexPointCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        public FogRemoveLastCrossSectionVertexPointCommand(IFogTableBasedSpecialItem tableBasedItem)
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
                // The last point is read before removal, because afterwards PointCount - 1 would
                // refer to the previous point. The cast assumes cross-section points.
                var coordinates = (IFogCrossSectionTablePoint)(values.GetValue(values.PointCount - 1));
                values.RemoveValue(values.PointCount - 1);
                // Appending is enough for undo, because the removed point was at the end of the
                // table.
                return new FogAddCrossSectionVertexCommand(coordinates, m_tableBasedItem);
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
                    // The name is cached in the inherited field on the first read.
                    m_commandName = Resources.COMMAND_REMOVE_LAST_VERTEX;
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
