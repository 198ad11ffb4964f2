/*
 * Undoable edits to the point table of a table-based special item. Each command reads the item's
 * TableValues when Do runs, applies one change, and returns a command that reverses it. Do returns
 * null when the table is missing, when an index is out of range, or when the command offers no
 * reversal. Each inverse is itself an IDoCommand whose Do returns a further command. CommandName
 * is built from a resource template on first read and cached in m_commandName; some commands use
 * an empty name instead.
 */
using System;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TabularCommon.Commands
{
    public abstract class FogSpecialItemTableManupulationCommand
    {
        /// <summary>
        /// The item whose TableValues every command edits. It is never null, because the
        /// constructor checks it.
        /// </summary>
        protected IFogTableBasedSpecialItem m_tableBasedItem;
        protected string m_commandName;

        protected FogSpecialItemTableManupulationCommand(IFogTableBasedSpecialItem tableBasedItem)
        {
            if (tableBasedItem == null)
                throw new ArgumentNullException("tableBasedItem");
            m_tableBasedItem = tableBasedItem;
        }

        protected ITableValues TableValues
        {
            // Read on each access, so Do works on whatever table the item holds at that moment and
            // returns null if it has none.
            get { return m_tableBasedItem.TableValues; }
        }
    }

    public sealed class FogAddCrossSectionVertexCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly IFogCrossSectionTablePoint m_vertex;

        public FogAddCrossSectionVertexCommand(IFogCrossSectionTablePoint vertex, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_vertex = vertex;
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            if (tableValues != null)
            {
                tableValues.AddValue(m_vertex);
                // Undone by removing the last point, which is the vertex just appended.
                return new FogRemoveLastCrossSectionVertexPointCommand(m_tableBasedItem);
            }
            return null;
        }

        public string CommandName
        {
            get
            {
                // Formatted once from the vertex's X and Y and then cached.
                if (m_commandName == null)
                    m_commandName = String.Format(Resources.COMMAND_ADD_VERTEX_TEMPLATE_XY, m_vertex.X, m_vertex.Y);
                return m_commandName;
            }
        }

        #endregion
    }

    public sealed class FogAddTablePointCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly IFogSpecialTablePoint m_point;

        public FogAddTablePointCommand(IFogSpecialTablePoint point, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_point = point;
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            if (tableValues != null)
            {
                tableValues.AddValue(m_point);
                // Appends without returning an inverse, so the returned command cannot undo this
                // step; the command name is empty.
                return null;
            }
            return null;
        }

        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                    m_commandName = String.Empty;
                return m_commandName;
            }
        }

        #endregion
    }

    public sealed class FogAddTablePointsCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly System.Collections.Generic.List<IFogSpecialTablePoint> m_vertices;

        public FogAddTablePointsCommand(System.Collections.Generic.IEnumerable<IFogSpecialTablePoint> vertices, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            // Copied into a list, so later changes to the caller's sequence do not alter what Do
            // adds or the count shown in the name.
            m_vertices = new System.Collections.Generic.List<IFogSpecialTablePoint>(vertices);
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            // An empty list changes nothing and returns null.
            if (tableValues != null && m_vertices.Count > 0)
            {
				// Captured before adding, so the new points occupy indices oldPointCount to
				// oldPointCount + count - 1. For example, with 3 existing points and 2 new ones,
				// the new points land at 3 and 4, and the inverse gets start 3 and count 2.
				int oldPointCount = tableValues.PointCount;
                foreach (IFogSpecialTablePoint v in m_vertices)
                {
                    tableValues.AddValue(v);
                }
                // When the table started empty, everything in it was just added, so the inverse
                // clears the whole table.
                if (oldPointCount == 0)
                {
                    return new FogRemoveAllTablePoints(m_tableBasedItem);
                }

                return new FogRemoveTablePointsCommand(oldPointCount, m_vertices.Count, m_tableBasedItem);
            }
            return null;
        }

        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                    m_commandName = String.Format(Resources.COMMAND_ADD_VERTICES_TEMPLATE_COUNT, m_vertices.Count);
                return m_commandName;
            }
        }

        #endregion
    }

    public sealed class FogChangeTablePointIndexCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly int m_originIndex;
        private readonly int m_destinationIndex;

        public FogChangeTablePointIndexCommand(int originIndex, int destinationIndex, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_originIndex = originIndex;
            m_destinationIndex = destinationIndex;
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            // Both indices must already exist in the table; otherwise nothing moves and null is
            // returned.
            if (tableValues != null && tableValues.PointCount > m_destinationIndex
				&& tableValues.PointCount > m_originIndex)
            {
                // The point is first copied to its new slot and then the original is removed.
                // Copying to a later slot leaves the original's index unchanged and inserts at
                // destination + 1. Copying to an earlier or equal slot shifts the original up by
                // one, hence origin + 1.
                int originIndexCorrection = (m_destinationIndex > m_originIndex) ? m_originIndex : m_originIndex + 1;
                int destinationIndexCorrection = (m_destinationIndex > m_originIndex) ? m_destinationIndex + 1 : m_destinationIndex;
                // Example: moving index 1 to 3 in [A,B,C,D] gives a destination correction of 4,
                // which equals the count, so B is appended to make [A,B,C,D,B]. Removing index 1
                // then gives [A,C,D,B]. The reverse move from 3 to 1 inserts B at 1 and removes
                // index 4.
                if (destinationIndexCorrection == tableValues.PointCount)
                {
                    tableValues.AddValue(tableValues.GetValue(m_originIndex));
                }
                else
                {
                    tableValues.InsertValue(destinationIndexCorrection, tableValues.GetValue(m_originIndex));
                }
                tableValues.RemoveValue(originIndexCorrection);
                // The inverse is the same move with origin and destination swapped.
                return new FogChangeTablePointIndexCommand(m_destinationIndex, m_originIndex, m_tableBasedItem);
            }
            return null;
        }

        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                    m_commandName = String.Format(Resources.COMMAND_CHANGE_VERTEX_INDEX_TEMPLATE_FROMTO, m_originIndex, m_destinationIndex);
                return m_commandName;
            }
        }

        #endregion
    }

    public sealed class FogInsertOrAddCrossSectionVertexCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly IFogCrossSectionTablePoint m_vertex;
        private readonly int m_index;

        public FogInsertOrAddCrossSectionVertexCommand(IFogCrossSectionTablePoint vertex, int index, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_vertex = vertex;
            m_index = index;
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            if (tableValues == null)
                return null;

            // An index inside the table inserts at that index, and an index equal to the count
            // appends. A larger index changes nothing and returns null.
            if (tableValues.PointCount > m_index)
            {
                tableValues.InsertValue(m_index, m_vertex);
                // Undone by removing at the same index, where the vertex now sits.
                return new FogRemoveCrossSectionVertexCommand(m_index, m_tableBasedItem);
            }
            if (m_index == tableValues.PointCount)
            {
                tableValues.AddValue(m_vertex);
                return new FogRemoveLastCrossSectionVertexPointCommand(m_tableBasedItem);
            }
            return null;
        }

        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                    m_commandName = String.Format(Resources.COMMAND_INSERT_VERTEX_TEMPLATE_XYINDEX,
                                                  m_vertex.X, m_vertex.Y, m_index);
                return m_commandName;
            }
        }

        #endregion
    }

    public sealed class FogInsertOrAddTablePointCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly IFogSpecialTablePoint m_vertex;
        private readonly int m_index;

        public FogInsertOrAddTablePointCommand(IFogSpecialTablePoint vertex, int index, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_vertex = vertex;
            m_index = index;
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            if (tableValues == null)
                return null;

            // Follows the same rules as the cross-section variant but returns the plain
            // table-point remove commands; the command name stays empty.
            if (tableValues.PointCount > m_index)
            {
                tableValues.InsertValue(m_index, m_vertex);
                return new FogRemoveTablePointCommand(m_index, m_tableBasedItem);
            }
            if (m_index == tableValues.PointCount)
            {
                tableValues.AddValue(m_vertex);
                return new FogRemoveLastTablePointCommand(m_tableBasedItem);
            }
            return null;
        }

        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                    m_commandName = String.Empty;
                return m_commandName;
            }
        }

        #endregion
    }

    public sealed class FogInsertTablePointsCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly System.Collections.Generic.SortedDictionary<int, IFogSpecialTablePoint> m_verticesToInsert;

        public FogInsertTablePointsCommand(System.Collections.Generic.IDictionary<int, IFogSpecialTablePoint> verticesToInsert, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            // The SortedDictionary orders the insertions by ascending index.
            m_verticesToInsert = new System.Collections.Generic.SortedDictionary<int, IFogSpecialTablePoint>(verticesToInsert);
        }

        public FogInsertTablePointsCommand(int startIndex, System.Collections.Generic.IEnumerable<IFogSpecialTablePoint> verticesToInsert, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_verticesToInsert = new System.Collections.Generic.SortedDictionary<int, IFogSpecialTablePoint>();
            foreach (IFogSpecialTablePoint v in verticesToInsert)
            {
                // Gives the points consecutive indices starting at startIndex, in sequence order.
                m_verticesToInsert.Add(startIndex++, v);
            }
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
			if (tableValues == null)
                return null;
            var indices = new System.Collections.Generic.List<int>(m_verticesToInsert.Count);
            // Keys are final positions. Because they are processed in ascending order, each insert
            // sees the points already added. For [A,B] with {0:X, 3:Y}, X goes to 0, giving
            // [X,A,B]. Index 3 now equals the count, so Y is appended, giving [X,A,B,Y].
            foreach (System.Collections.Generic.KeyValuePair<int, IFogSpecialTablePoint> v in m_verticesToInsert)
            {
                int index = v.Key;
                IFogSpecialTablePoint vertex = v.Value;

                if (v.Key < tableValues.PointCount)
                {
                    tableValues.InsertValue(index, vertex);
                }
                else if (v.Key == tableValues.PointCount)
                {
                    tableValues.AddValue(vertex);
                }
                else continue;
                // Keys beyond the current count are skipped and left out of indices, so the
                // inverse removes only the points that were actually inserted.
                indices.Add(v.Key);
            }

            // Returned even when no point was inserted, in which case the index list is empty.
            return new FogRemoveTablePointsCommand(indices, m_tableBasedItem);
        }

        public string CommandName
        {
            get
            {
                // The count includes entries that Do skips.
                if (m_commandName == null)
                    m_commandName = String.Format(Resources.COMMAND_INSERT_VERTICES_TEMPLATE_COUNT, m_verticesToInsert.Count);
                return m_commandName;
            }
        }

        #endregion
    }

    public class FogInsertTablePointVertexAfterCommand : FogSpecialItemTableManupulationCommand, IDoCommand
    {
        private readonly IFogSpecialTablePoint m_point;
        private readonly int m_index;

        public FogInsertTablePointVertexAfterCommand(IFogSpecialTablePoint point, int index, IFogTableBasedSpecialItem tableBasedItem)
            : base(tableBasedItem)
        {
            m_point = point;
            m_index = index;
        }

        #region IDoCommand Members

        public IDoCommand Do()
        {
            ITableValues tableValues = TableValues;
            if (tableValues == null)
                return null;

            // Inserts at m_index itself, or appends when m_index equals the count. Every branch
            // returns null, so no inverse is offered, and the command name stays empty.
            if (tableValues.PointCount > m_index)
            {
                tableValues.InsertValue(m_index, m_point);
                return null;
            }
            if (m_index == tableValues.PointCount)
            {
                tableValues.AddValue(m_point);
                return null;
            }

            return null;
        }

        public string CommandName
        {
            get
            {
                if (m_commandName == null)
                    m_commandName = String.Empty;
                return m_commandName;
            }
        }

        #endregion
    }
}
