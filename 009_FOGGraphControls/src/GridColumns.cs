using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FOG.GraphControls
{
    /// <summary>
    /// The columns of a grid in display order that have the states asked for and none of the states
    /// excluded, as DataGridViewColumnCollection.GetColumnCount, GetFirstColumn and GetNextColumn give
    /// them. Mono's Windows Forms leaves those three unimplemented (they answer 0 and null) and does
    /// not show ReadOnly or Frozen in a column's State, so the editors ask here.
    /// </summary>
    internal static class GridColumns
    {
        public static int CountColumns(this DataGridViewColumnCollection columns, DataGridViewElementStates includeFilter)
        {
            return Filtered(columns, includeFilter, DataGridViewElementStates.None).Count();
        }

        public static DataGridViewColumn FirstColumn(this DataGridViewColumnCollection columns, DataGridViewElementStates includeFilter,
                                                     DataGridViewElementStates excludeFilter = DataGridViewElementStates.None)
        {
            return Filtered(columns, includeFilter, excludeFilter).FirstOrDefault();
        }

        public static DataGridViewColumn NextColumn(this DataGridViewColumnCollection columns, DataGridViewColumn start,
                                                    DataGridViewElementStates includeFilter, DataGridViewElementStates excludeFilter)
        {
            return Filtered(columns, includeFilter, excludeFilter).FirstOrDefault(column => column.DisplayIndex > start.DisplayIndex);
        }

        private static IEnumerable<DataGridViewColumn> Filtered(DataGridViewColumnCollection columns, DataGridViewElementStates includeFilter,
                                                                DataGridViewElementStates excludeFilter)
        {
            return columns.Cast<DataGridViewColumn>()
                          .Where(column => (StateOf(column) & includeFilter) == includeFilter && (StateOf(column) & excludeFilter) == 0)
                          .OrderBy(column => column.DisplayIndex);
        }

        private static DataGridViewElementStates StateOf(DataGridViewColumn column)
        {
            DataGridViewElementStates state = column.State;
            if (column.Visible)
                state |= DataGridViewElementStates.Visible;
            if (column.ReadOnly)
                state |= DataGridViewElementStates.ReadOnly;
            if (column.Frozen)
                state |= DataGridViewElementStates.Frozen;
            return state;
        }
    }
}
