/*
 * Dialog that lists the result layers grouped by category, with a visibility checkbox for each
 * layer, and applies the choices through the project's result layer manager. On load it syncs the
 * manager with the map's contents, then fills the grid. Each category gets a header row whose
 * LayerName cell is empty, followed by one row per layer. Show writes every layer's checkbox back
 * to its info and rebuilds the layers. The select, deselect and invert commands change the grid
 * cell and the info together. Rows with an empty layer name are treated as headers everywhere:
 * they are skipped and their checkbox is not painted.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Results.ResultLayers
{
    internal sealed partial class ResultLayersManagerDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Taken from the project's ResultManager. It is set to null when the form closes, so later
        /// handlers return early.
        /// </summary>
        private IFOGResultLayerManager m_resultLayerManager;

        /// <summary>
        /// Does the designer setup and help code. The public constructor chains here before storing
        /// the manager.
        /// </summary>
        private ResultLayersManagerDialog()
        {
            InitializeComponent();
            DialogHelpCode = FogHelpCodes.LayersManager;
        }

        public ResultLayersManagerDialog(ICalveNia project)
            : this()
        {
            m_resultLayerManager = project.Structure.Simulation.ResultManager.ResultLayerManager;
        }

        /// <summary>
        /// Tab and Shift+Tab move focus and are left unhandled. Escape closes the form. Return
        /// selects and clicks the Show button, the same as pressing it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Tab)
                {
                    // e.Shift is true if SHIFT key is pressed simultaneously with Tab
                    SelectNextControl(ActiveControl, !e.Shift, true, true, true);
                    // do not handle key to allow go to the next control
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    buttonShowLayers.Select();
                    buttonShowLayers.PerformClick();
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            m_resultLayerManager = null;
            // The application window is reactivated only when the user closes the form, not when
            // it closes for other reasons.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                FOG.Common.ApplicationContext.Current.ActivateApplicationWindow();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_resultLayerManager != null)
            {
                // The sync runs first so the checkboxes show which layers are currently in the
                // map's result group.
                m_resultLayerManager.SynchronizeWithTOC();
                var allLayersData = new FogNamedListsDictionary<IFogResultLayerInfo>();
                foreach (IFogResultLayerInfo resultLayerInfo in m_resultLayerManager.ResultLayers.Values)
                {
                    allLayersData[resultLayerInfo.FullName.LayerCategory].Add(resultLayerInfo);
                }
                var groupNameFont = new System.Drawing.Font(dataGrid.DefaultCellStyle.Font, System.Drawing.FontStyle.Bold);
                foreach (var group in allLayersData.Names)
                {
                    // Infos with an empty category get no header row, so their rows appear without
                    // a heading.
                    if (!string.IsNullOrEmpty(group))
                    {
                        // Header cells: an empty name (the mark every handler checks for), false,
                        // and the category in the description column.
                        DataGridViewRow groupRow = dataGrid.Rows[dataGrid.Rows.Add(new object[] { string.Empty, false, group })];
                        groupRow.ReadOnly = true;
                        groupRow.Cells[FullLayerName.Index].Style.Font = groupNameFont;
                        var chkBoxCell = (DataGridViewCheckBoxCell)groupRow.Cells[IsVisible.Index];
                        // All four colours are set to the row background so the header checkbox
                        // does not stand out, even when the row is selected.
                        chkBoxCell.Style.SelectionBackColor = chkBoxCell.Style.SelectionForeColor = chkBoxCell.Style.ForeColor = chkBoxCell.Style.BackColor = groupRow.InheritedStyle.BackColor;
                    }
                    foreach (var fullName in allLayersData[group].Select(l => l.FullName))
                    {
                        // Each row holds the name used as the key into ResultLayers, the current
                        // visibility, and the description.
                        dataGrid.Rows.Add(new object[] { fullName.Name, fullName.IsVisible, fullName.Description });
                    }
                }
            }
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Names not in ResultLayers and header rows are skipped. An OperationAbortedException is
        /// ignored silently, and any other error is shown with its full text.
        /// </summary>
        private void buttonShowLayers_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_resultLayerManager == null)
                    return;
                foreach (DataGridViewRow row in dataGrid.Rows)
                {
                    var layerName = row.Cells[LayerName.Index].Value as string;
                    if (!string.IsNullOrEmpty(layerName) && m_resultLayerManager.ResultLayers.ContainsKey(layerName))
                        m_resultLayerManager.ResultLayers[layerName].IsVisible = Convert.ToBoolean(row.Cells[IsVisible.Index].Value);
                }
                m_resultLayerManager.CreateLayers();
            }
            catch (OperationAbortedException)
            {
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// The infos change at once, before Show is pressed. Closing without Show leaves them
        /// changed but does not rebuild the map.
        /// </summary>
        private void MakeSelected(bool check)
        {
            if (m_resultLayerManager != null)
            {
                foreach (DataGridViewRow row in dataGrid.Rows)
                {
                    var layerName = row.Cells[LayerName.Index].Value as string;
                    if (!string.IsNullOrEmpty(layerName) && m_resultLayerManager.ResultLayers.ContainsKey(layerName))
                    {
                        row.Cells[IsVisible.Index].Value = m_resultLayerManager.ResultLayers[layerName].IsVisible = check;
                    }
                }
            }
        }

        private void btnSelectionManager_Click(object sender, EventArgs e)
        {
            MakeSelected(true);
        }

        private void menuItemDeselectAll_Click(object sender, EventArgs e)
        {
            MakeSelected(false);
        }

        private void menuItemInvertSelection_Click(object sender, EventArgs e)
        {
            if (m_resultLayerManager != null)
            {
                foreach (DataGridViewRow row in dataGrid.Rows)
                {
                    var layerName = row.Cells[LayerName.Index].Value as string;
                    if (!string.IsNullOrEmpty(layerName) && m_resultLayerManager.ResultLayers.ContainsKey(layerName))
                    {
                        // The state is read from the grid cell rather than the info, and the
                        // direct cast requires the cell to hold a bool.
                        var isSelected = (bool)row.Cells[IsVisible.Index].Value;
                        row.Cells[IsVisible.Index].Value = m_resultLayerManager.ResultLayers[layerName].IsVisible = !isSelected;
                    }
                }
            }
        }

        /// <summary>
        /// For header rows only the background is painted, keeping the selected state, so no
        /// checkbox is drawn. The column header, at row index -1, is excluded.
        /// </summary>
        private void dataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if ((e.ColumnIndex == IsVisible.Index) && (e.RowIndex >= 0))
            {
                string layerName = dataGrid.Rows[e.RowIndex].Cells[LayerName.Index].Value as string;
                if (string.IsNullOrEmpty(layerName))
                {
                    e.PaintBackground(e.ClipBounds, ((e.State & DataGridViewElementStates.Selected) != 0));
                    e.Handled = true;
                    return;
                }
            }
            e.Handled = false;
        }
    }
}
