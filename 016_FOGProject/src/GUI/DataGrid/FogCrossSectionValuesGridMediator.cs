/*
 * Connects a grid strategy and four buttons to the point list of a table-based item. Button clicks
 * and clipboard pastes become commands that CommandEngine runs against CurrentCrossSection, and
 * grid selection changes decide which buttons are enabled. Initialize needs GridStrategy, its
 * DataGrid and all four buttons set, because it subscribes to their events.
 * UpdateValuesForCurrentFormat supplies the item and its layout, then rebuilds columns and rows.
 * Row edits reported by the strategy are passed on through RowValueChanged, except while a vertex
 * is being added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.GUI;
using FOG.Project.SpecificObjects.CrossingSection;
using FOG.Project.SpecificObjects.TabularCommon.Commands;
using System.Windows.Forms;

namespace FOG.Project.GUI.DataGrid
{
    public class FogCrossSectionValuesGridMediator
    {   
        /// <summary>
        /// True only while AddVertex runs, so row-change notifications raised while a new point is
        /// added are not passed on to RowValueChanged subscribers.
        /// </summary>
        private bool m_isNewValueInitializing;

        public FogSpecialObjectTableValuesGridStrategy GridStrategy { get; set; }
 
        public Button MoveDownButton { get; set; }
        public Button MoveUpButton { get; set; }
        public Button DeleteSelectedButton { get; set; }
        public Button AddButton { get; set; }
  
        public IDoCommandEngine CommandEngine { get; set; }

        /// <summary>
        /// Null until UpdateValuesForCurrentFormat is called. Each method that builds a command
        /// checks it, directly or through its caller, and does nothing while it is null.
        /// </summary>
        public IFogTableBasedSpecialItem CurrentCrossSection { get; private set; }
        public IFogSpecialObjectTableLayout DataFormat { get; private set; }
 
        public void Initialize()
        {
            GridStrategy.Initialize();

            GridStrategy.DataGrid.SelectionChanged += DataGridOnSelectionChanged;

            GridStrategy.RowValueChanged += OnRowValueChanged;
            GridStrategy.PasteFromClipboard += OnPasteFromClipboardToGrid;
            
            MoveDownButton.Click += MoveDownButtonOnClick;
            MoveUpButton.Click += MoveUpButtonOnClick;
            AddButton.Click += AddButtonOnClick;
            DeleteSelectedButton.Click += DeleteSelectedButtonOnClick;
        }

        public event EventHandler RowValueChanged;

        /// <summary>
        /// Passes the strategy's notification on with the original sender and arguments, unless
        /// AddVertex has set the initializing flag.
        /// </summary>
        private void OnRowValueChanged(object sender, EventArgs e)
        {
            if (m_isNewValueInitializing)
                return;
         
            // Copying the delegate to a local before the null check means a subscriber removed
            // between the check and the call cannot cause a null invocation.
            var handler = RowValueChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void DeleteSelectedButtonOnClick(object sender, EventArgs eventArgs)
        {
            DeleteSelectedCoordinate();
        }

        /// <summary>
        /// The row comes from the grid's current cell, not from the selection; when there is no
        /// current cell nothing is deleted.
        /// </summary>
        private void DeleteSelectedCoordinate()
        {
            var activeCell = GridStrategy.DataGrid.CurrentCell;
            if (activeCell != null)
            {
                DeleteVertex(activeCell.RowIndex, true);
            }
        }

        /// <summary>
        /// The grid row index is passed unchanged as the vertex index of the remove command, and
        /// scaling is forwarded to DoCommand.
        /// </summary>
        private void DeleteVertex(int selectedRowIndex, bool scaling)
        {
            if (CurrentCrossSection != null)
            {
                CommandEngine.DoCommand(
                    new FogRemoveCrossSectionVertexCommand(selectedRowIndex, CurrentCrossSection),
                    scaling);
            }
        }

        private void AddButtonOnClick(object sender, EventArgs eventArgs)
        {
            // Every vertex added with the button starts at (0, 0).
            AddVertex(0.0, 0.0, true);
        }

        private void AddVertex(double xOrH, double yOrW, bool scaling)
        {
            // The flag is raised before the null check and cleared after it, so it is reset even
            // when no cross section is loaded.
            m_isNewValueInitializing = true;

            if (CurrentCrossSection != null)
            {
                CommandEngine.DoCommand(
                    new FogAddCrossSectionVertexCommand(new FogCrossSectionTablePoint(xOrH, yOrW), CurrentCrossSection),
                    scaling);
            }

            m_isNewValueInitializing = false;
        }

        /// <summary>
        /// Moves the selected point one row up, for example from row 3 to row 2, selects the same
        /// column in the destination row and refreshes the buttons. Row 0 and no selection (-1) are
        /// ignored. Any exception is shown as a message on the owning form instead of propagating.
        /// </summary>
        private void MoveUpButtonOnClick(object sender, EventArgs eventArgs)
        {
            try
            {
                var selectedRowIndex = GridStrategy.SelectedRowIndex;
                var selectedColumnIndex = GridStrategy.SelectedColumnIndex;
                if (selectedRowIndex > 0)
                {
                    ChangeVertexPosition(selectedRowIndex, selectedRowIndex - 1, false);

                    GridStrategy.DataGrid.Rows[selectedRowIndex - 1].Cells[selectedColumnIndex].Selected = true;

                    UpdateTableButtonsEnabledState();
                }
            }
            catch (Exception e)
            {
                CommonUtils.ShowErrorMessage(GridStrategy.DataGrid.FindForm(), e.ToString());
            }
        }

        private void MoveDownButtonOnClick(object sender, EventArgs eventArgs)
        {
            try
            {
                var selectedRowIndex = GridStrategy.SelectedRowIndex;
                var selectedColumnIndex = GridStrategy.SelectedColumnIndex;
                // With 5 visible rows maxRowNumber is 4, so a point on row 3 moves to row 4 while
                // a point on row 4 stays where it is.
                var maxRowNumber = GridStrategy.VisibleRowCount - 1;
                if (selectedRowIndex < maxRowNumber)
                {
                    ChangeVertexPosition(selectedRowIndex, selectedRowIndex + 1, false);

                    GridStrategy.DataGrid.Rows[selectedRowIndex + 1].Cells[selectedColumnIndex].Selected = true;

                    UpdateTableButtonsEnabledState();
                }
            }
            catch (Exception e)
            {
                CommonUtils.ShowErrorMessage(GridStrategy.DataGrid.FindForm(), e.ToString());
            }
        }

        /// <summary>
        /// Runs an index-change command from originIndex to destinationIndex; both move buttons
        /// pass scaling as false.
        /// </summary>
        public void ChangeVertexPosition(int originIndex, int destinationIndex, bool scaling)
        {
            if (CurrentCrossSection != null)
            {
                CommandEngine.DoCommand(
                    new FogChangeTablePointIndexCommand(originIndex, destinationIndex, CurrentCrossSection),
                    scaling);
            }
        }
        
        private void DataGridOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            UpdateTableButtonsEnabledState();
        }

        /// <summary>
        /// With 4 visible rows and row 3 selected, Move down is off while Move up and Delete are
        /// on. With no selected cell the index is -1 and only Add stays enabled.
        /// </summary>
        private void UpdateTableButtonsEnabledState()
        {
            var dataGrid = GridStrategy.DataGrid;
            var visibleRowCount = dataGrid.Rows.GetRowCount(DataGridViewElementStates.Visible);

            // Only the first selected cell counts, so when several rows are selected the buttons
            // follow that one cell.
            var selectedRowIndex = dataGrid.SelectedCells.Count > 0 ? dataGrid.SelectedCells[0].RowIndex : -1;

            MoveDownButton.Enabled = selectedRowIndex > -1 && selectedRowIndex < visibleRowCount - 1;
            MoveUpButton.Enabled = selectedRowIndex > 0;
            DeleteSelectedButton.Enabled = selectedRowIndex > -1;

            AddButton.Enabled = true;
        }

        /// <summary>
        /// The only place that sets CurrentCrossSection and DataFormat, so no command can run
        /// before it is called. Columns are rebuilt from the layout before rows are refilled. The
        /// cast throws unless the item also implements IFogTableBasedSpecialObject.
        /// </summary>
        public void UpdateValuesForCurrentFormat(IFogTableBasedSpecialItem specialObject, IFogSpecialObjectTableLayout dataFormat)
        {
            CurrentCrossSection = specialObject;
            DataFormat = dataFormat;

            GridStrategy.UpdateValueTableColumns(DataFormat);
            GridStrategy.RefillTableRows((IFogTableBasedSpecialObject)CurrentCrossSection);

            UpdateTableButtonsEnabledState();
        }

        private void OnPasteFromClipboardToGrid(object sender, PasteToGridEventArgs args)
        {
            // IsReplace decides between overwriting the range from StartPosition to EndPosition
            // and inserting at StartPosition.
            if (args.IsReplace)
            {
                ReplaceWithValuesFromClipboard(args.Rows, args.StartPosition, args.EndPosition);
                return;
            }   
            
            AppendValuesFromClipboardFromPoistion(args.Rows, args.StartPosition);
        }      

        private void AppendValuesFromClipboardFromPoistion(string[] stringRows, int firstNewPosition)
        {
            if (CurrentCrossSection == null)
            {
                return;
            }
            
            // Rows that fail to parse are dropped; when none parse, no command runs.
            var points = ParsePoints(stringRows);
            
            if (points.Length > 0)
            {
                AppendOrInsertNewPoints(firstNewPosition, points);
            }
        }

        /// <summary>
        /// A position inside the existing points inserts there, and a position at or past
        /// PointCount appends. For example, with 5 points, pasting 3 rows at 2 inserts them and
        /// focuses row 2+3-1 = 4, the last pasted row; pasting at 5 appends and focuses row 7.
        /// </summary>
        private void AppendOrInsertNewPoints(int firstNewPosition, IFogCrossSectionTablePoint[] newTablePoints)
        {
            if (firstNewPosition < CurrentCrossSection.TableValues.PointCount)
            {
                CommandEngine.DoCommand(
                    new FogInsertTablePointsCommand(firstNewPosition, newTablePoints, CurrentCrossSection),
                    true);
            }
            else
            {
                CommandEngine.DoCommand(
                    new FogAddTablePointsCommand(newTablePoints, CurrentCrossSection),
                    true);
            }

            GridStrategy.FocusOnRow(firstNewPosition + newTablePoints.Length - 1);
        }

        /// <summary>
        /// Each row gets a fresh value from TableValues.CreateNewValue, which the layout then fills
        /// from the text. Rows the layout rejects are skipped silently, so the result can be
        /// shorter than the input or empty.
        /// </summary>
        private IFogCrossSectionTablePoint[] ParsePoints(IEnumerable<string> stringRows)
        {
            var points = new List<IFogCrossSectionTablePoint>();
            foreach (var rowText in stringRows)
            {
                var point = (IFogCrossSectionTablePoint)CurrentCrossSection.TableValues.CreateNewValue();
                if (DataFormat.TryUpdateRowWithParsedValues((IFogTableBasedSpecialObject)CurrentCrossSection, point, rowText))
                {
                    points.Add(point);
                }
            }
            return points.ToArray();
        }

        /// <summary>
        /// The existing range is removed even when no pasted row parses, in which case the paste
        /// only deletes. The removal passes scaling false, while the insert or append that follows
        /// passes true. For example, positions 2 to 4 remove 4-2+1 = 3 points.
        /// </summary>
        private void ReplaceWithValuesFromClipboard(IEnumerable<string> stringRows, int firstNewPosition, int lastPosition)
        {
            if (CurrentCrossSection == null)
            {
                return;
            }
            var newPoints = ParsePoints(stringRows);
            // Clamps the end of the range to the last point index; with 10 points, a selection ending at 12
            // becomes 9.
            lastPosition = Math.Min(lastPosition, CurrentCrossSection.TableValues.PointCount - 1);

            //removing existing points
            CommandEngine.DoCommand(
                new FogRemoveTablePointsCommand(firstNewPosition, lastPosition - firstNewPosition + 1, CurrentCrossSection),
                false);

            // After the removal the position can equal the reduced PointCount. With 10 points,
            // replacing 7 to 9 leaves 7 points, and since 7 is not less than 7 the new rows are
            // appended.
            if (newPoints.Length > 0)
            {
                AppendOrInsertNewPoints(firstNewPosition, newPoints);
            }
        }
    }
}
