/*
 * Removes every point from a table in one step and returns a command that can put them all back.
 * Do copies the points in table order into a list before clearing the table, then hands that list
 * to a FogAddTablePointsCommand for the same item.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда удаления всех вершин профиля
    /// </summary>
    public sealed class FogRemoveAllTablePoints : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        public FogRemoveAllTablePoints(IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
        }
        #region IBeCommand
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <returns>Команда отмены</returns>
        public IDoCommand Do()
        {
            ITableValues values = TableValues;
            // An absent or already empty table is left alone, and Do returns null rather than an
            // undo command.
            if (values != null
                && values.PointCount > 0)
            {
                // The copy must be taken before Clear, because it is the only place the removed
                // points survive. Index order is kept, so position 0 in the list is the former
                // first point.
                var coords = new List<IFogSpecialTablePoint>(values.PointCount);
                for (int i = 0; i < values.PointCount; i++)
                {
                    coords.Add(values.GetValue(i));
                }
                values.Clear();
                return new FogAddTablePointsCommand(coords, m_tableBasedItem);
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
                    // The name comes from a fixed resource string and does not depend on the
                    // number of points removed.
                    m_commandName = Resources.COMMAND_REMOVE_ALL_VERTICES;
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
