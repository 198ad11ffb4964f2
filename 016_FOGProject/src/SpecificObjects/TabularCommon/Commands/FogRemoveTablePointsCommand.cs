/*
 * Removes several points from a table at once and returns an undo command that gets each removed
 * point keyed by its original index. Both constructors produce an ascending list of indexes. Do
 * walks that list and shifts each index down by the number of points already removed, so every
 * index still refers to the table as it was before the command ran.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    /// <summary>
    /// Команда удаления точек
    /// </summary>
    public sealed class FogRemoveTablePointsCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        /// <summary>
        /// Список индексов вершин профиля для удаления
        /// </summary>
        private readonly List<int> m_verticesIndexesToDelete;
        public FogRemoveTablePointsCommand(IEnumerable<int> indexes, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            // Sorting is required by Do, whose offset arithmetic only holds for ascending indexes.
            // A repeated index would reach Dictionary.Add with an existing key, which throws, so
            // indexes are expected to be distinct.
            m_verticesIndexesToDelete = new List<int>(indexes);
            m_verticesIndexesToDelete.Sort();
        }
        public FogRemoveTablePointsCommand(int index, int count, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            // Builds the run index, index+1, …, index+count-1. A count of 0 gives an empty list,
            // and Do then removes nothing.
            m_verticesIndexesToDelete = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                m_verticesIndexesToDelete.Add(index++);
            }
            m_verticesIndexesToDelete.Sort();
        }
        #region IBeCommand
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
                var deletedValues = new Dictionary<int, IFogSpecialTablePoint>(m_verticesIndexesToDelete.Count);
                // offset counts the removals made so far. Example on points p0..p5 with indexes
                // {1,3,4}: remove at 1 (p1), then 3-1=2 (p3), then 4-2=2 (p4), leaving p0 p2 p5.
                int offset = 0;
                foreach (int actualIndex in m_verticesIndexesToDelete)
                {
                    int calculatedIndex = actualIndex - offset;
                    // An index past the shrunken table is skipped and does not raise offset. Its
                    // point is not recorded for undo.
                    if (values.PointCount > calculatedIndex)
                    {
                        deletedValues.Add(actualIndex, values.GetValue(calculatedIndex));
                        values.RemoveValue(calculatedIndex);
                        offset++;
                    }
                }
                // Keys are the original indexes, not the shifted ones used for removal.
                return new FogInsertTablePointsCommand(deletedValues, m_tableBasedItem);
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
                    // The count in the name is the number of requested indexes, including any
                    // skipped as out of range.
                    m_commandName = string.Format(Resources.COMMAND_REMOVE_VERTICES_TEMPLATE_COUNT, m_verticesIndexesToDelete.Count);
                }
                return m_commandName;
            }
        }
        #endregion
    }
}
