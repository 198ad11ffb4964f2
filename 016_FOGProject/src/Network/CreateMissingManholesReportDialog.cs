/*
 * Reports the result of a missing-manhole repair and collects two follow-up choices. The caller
 * must set NetworkReparing before the dialog loads, because OnLoad reads its counts and its pipes
 * directly. The pipes whose manhole snapping is not exact are sorted by ID and handed to a nested
 * helper, which feeds a virtual-mode grid on demand. When the dialog closes with OK, the two
 * checkbox states are copied into SelectUnsnappedPipes and RunSnappingTool for the caller to read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Project.Network.MissingManholes;
using System.ComponentModel;

namespace FOG.Project.Network
{
  class CreateMissingManholesReportDialog : StandardApplicationDialog
  {
    public CreateMissingManholesReportDialog()
    {
      InitializeComponent();
      // Created after InitializeComponent so that the grid and column it hooks its events into
      // already exist.
      m_pipeIdTable = new VirtualPipeIdTable(dgvUnsnappedPipes, colPipeName);
    }

    public MissingManholesNetworkRepairing NetworkReparing { get; set; }

    /// <summary>
    /// Like RunSnappingTool, this is written only when the dialog closes with OK; otherwise it
    /// keeps whatever value the caller gave it.
    /// </summary>
    public bool SelectUnsnappedPipes { get; set; }

    public bool RunSnappingTool { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      numNewManholes.Value = NetworkReparing.MissingManholes.Count;
      numPipesUpdated.Value = NetworkReparing.PipesMissingManholesByOid.Count;
      // Only pipes whose snapping is not exact are listed. For example, if 5 pipes were updated
      // and 2 of them snapped exactly, numPipesUpdated shows 5 while the grid gets 3 rows.
      m_pipeIdTable.PipeList = NetworkReparing.PipesMissingManholesByOid.Values.Where(pipe => !pipe.IsExactManholeSnapping).OrderBy(pipe => pipe.ID).ToList();
      // The grid is in virtual mode, so setting the list alone shows nothing; the row count must
      // be refreshed afterwards before the grid asks for any cell values.
      m_pipeIdTable.AdjustRowCount();
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);

      // Checkbox states are read only on OK, so closing the dialog any other way leaves both
      // output properties unchanged.
      if (DialogResult == System.Windows.Forms.DialogResult.OK)
      {
        SelectUnsnappedPipes = chkSelectPipesForSnapping.Checked;
        RunSnappingTool = chkRunSnapping.Checked;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Implementation

    private readonly VirtualPipeIdTable m_pipeIdTable;

    /// <summary>
    /// Serves the single text column of a virtual-mode grid from PipeList. The grid owns the rows,
    /// and this helper supplies each cell value when the grid asks for it and toggles whole-column
    /// selection on header clicks.
    /// </summary>
    private class VirtualPipeIdTable
    {
      #region ctor 

      public VirtualPipeIdTable(
        DataGridView valuesGrid,
        DataGridViewTextBoxColumn idColumn)
      {
        ValuesGrid = valuesGrid;
        IdColumn = idColumn;
        ValuesGrid.CellValueNeeded += ValuesGrid_CellValueNeeded;
        ValuesGrid.ColumnHeaderMouseClick += ValuesGrid_ColumnHeaderMouseClick;
      }

      #endregion

      #region Props 

      private DataGridView ValuesGrid { get; set; }

      private DataGridViewTextBoxColumn IdColumn { get; set; }

      public IList<PipeWithMissingManholes> PipeList { get; set; }

      #endregion

      #region Public 

      public void AdjustRowCount()
      {
        var newRowCount = PipeList != null ? PipeList.Count : 0;
        ChangeRowCount(newRowCount);
      }

      #endregion 

      #region Private 

      private void ChangeRowCount(int newRowCount)
      {
        // Setting RowCount on a virtual grid makes it request values for the visible cells through
        // CellValueNeeded; Invalidate forces a repaint so that values from an earlier list are not
        // left on screen.
        ValuesGrid.RowCount = newRowCount;
        ValuesGrid.Invalidate();
      }

      private void ValuesGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
      {
        SetCellValueViaSetOfOriginalPoints(e);
      }

      private void SetCellValueViaSetOfOriginalPoints(DataGridViewCellValueEventArgs e)
      {
        try
        {
          // Rows past the end of the list and columns other than the ID column are left without a
          // value rather than raising an error.
          if (PipeList != null)
          {
            if (PipeList.Count == 0)
            {
              return;
            }

            if (e.RowIndex >= PipeList.Count)
            {
              return;
            }

            if (e.ColumnIndex == IdColumn.Index)
            {
              var pipe = PipeList[e.RowIndex];
              e.Value = pipe.ID;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      private void ValuesGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
      {
        if (e.Button == MouseButtons.Left && ValuesGrid.Columns[e.ColumnIndex].Visible)
        {
          // Unselect all cells of the clicked column if all are selected, otherwise select them all.
          bool selected = true;
          // In the first pass, selected stays true only if every row's cell in this column is
          // already selected. With zero rows it stays true, and the second loop then does nothing.
          for (int i = 0; i < ValuesGrid.RowCount; i++)
          {
            selected &= ValuesGrid.Rows[i].Cells[e.ColumnIndex].Selected;
          }
          for (int i = 0; i < ValuesGrid.RowCount; i++)
          {
            ValuesGrid.Rows[i].Cells[e.ColumnIndex].Selected = !selected;
          }
        }
      }

      #endregion 
    }

    #region Controls

    private System.ComponentModel.IContainer components;

    private Button m_btnOK;
    private Label label1;
    private Label label2;
    private Label label4;
    private FOG.Common.FogNumericControl numNewManholes;
    private FOG.Common.FogNumericControl numPipesUpdated;
    private DataGridView dgvUnsnappedPipes;
    private DataGridViewTextBoxColumn colPipeName;
    private CheckBox chkSelectPipesForSnapping;
    private CheckBox chkRunSnapping;

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      var resources = new ComponentResourceManager(typeof(CreateMissingManholesReportDialog));
      m_btnOK = new Button();
      label1 = new Label();
      label2 = new Label();
      label4 = new Label();
      numNewManholes = new FOG.Common.FogNumericControl(components);
      numPipesUpdated = new FOG.Common.FogNumericControl(components);
      dgvUnsnappedPipes = new DataGridView();
      colPipeName = new DataGridViewTextBoxColumn();
      chkSelectPipesForSnapping = new CheckBox();
      chkRunSnapping = new CheckBox();
      ((ISupportInitialize)dgvUnsnappedPipes).BeginInit();
      SuspendLayout();
      // 
      // m_btnOK
      // 
      m_btnOK.AccessibleDescription = null;
      m_btnOK.AccessibleName = null;
      resources.ApplyResources(m_btnOK, "m_btnOK");
      m_btnOK.BackgroundImage = null;
      m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      m_btnOK.Font = null;
      m_btnOK.Name = "m_btnOK";
      m_btnOK.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      label1.AccessibleDescription = null;
      label1.AccessibleName = null;
      resources.ApplyResources(label1, "label1");
      label1.Font = null;
      label1.Name = "label1";
      // 
      // label2
      // 
      label2.AccessibleDescription = null;
      label2.AccessibleName = null;
      resources.ApplyResources(label2, "label2");
      label2.Font = null;
      label2.Name = "label2";
      // 
      // label4
      // 
      label4.AccessibleDescription = null;
      label4.AccessibleName = null;
      resources.ApplyResources(label4, "label4");
      label4.Font = null;
      label4.Name = "label4";
      // 
      // numNewManholes
      // 
      numNewManholes.AccessibleDescription = null;
      numNewManholes.AccessibleName = null;
      resources.ApplyResources(numNewManholes, "numNewManholes");
      numNewManholes.BackgroundImage = null;
      numNewManholes.DataType = FOG.Common.FogNumericControl.NumericType.type_integer;
      numNewManholes.Font = null;
      numNewManholes.Max = int.MaxValue;
      numNewManholes.Min = int.MinValue;
      numNewManholes.Name = "numNewManholes";
      numNewManholes.ReadOnly = true;
      numNewManholes.Value = null;
      // 
      // numPipesUpdated
      // 
      numPipesUpdated.AccessibleDescription = null;
      numPipesUpdated.AccessibleName = null;
      resources.ApplyResources(numPipesUpdated, "numPipesUpdated");
      numPipesUpdated.BackgroundImage = null;
      numPipesUpdated.DataType = FOG.Common.FogNumericControl.NumericType.type_integer;
      numPipesUpdated.Font = null;
      numPipesUpdated.Max = int.MaxValue;
      numPipesUpdated.Min = int.MinValue;
      numPipesUpdated.Name = "numPipesUpdated";
      numPipesUpdated.ReadOnly = true;
      numPipesUpdated.Value = null;
      // 
      // dgvUnsnappedPipes
      // 
      dgvUnsnappedPipes.AccessibleDescription = null;
      dgvUnsnappedPipes.AccessibleName = null;
      dgvUnsnappedPipes.AllowUserToAddRows = false;
      dgvUnsnappedPipes.AllowUserToDeleteRows = false;
      resources.ApplyResources(dgvUnsnappedPipes, "dgvUnsnappedPipes");
      dgvUnsnappedPipes.BackgroundImage = null;
      dgvUnsnappedPipes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dgvUnsnappedPipes.Columns.AddRange(new DataGridViewColumn[] { colPipeName });
      dgvUnsnappedPipes.Font = null;
      dgvUnsnappedPipes.MultiSelect = false;
      dgvUnsnappedPipes.Name = "dgvUnsnappedPipes";
      dgvUnsnappedPipes.ReadOnly = true;
      dgvUnsnappedPipes.RowHeadersVisible = false;
      dgvUnsnappedPipes.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      dgvUnsnappedPipes.SelectionMode = DataGridViewSelectionMode.CellSelect;
      dgvUnsnappedPipes.VirtualMode = true;
      // 
      // colPipeName
      // 
      colPipeName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(colPipeName, "colPipeName");
      colPipeName.Name = "colPipeName";
      colPipeName.ReadOnly = true;
      colPipeName.Resizable = DataGridViewTriState.False;
      // 
      // chkSelectPipesForSnapping
      // 
      chkSelectPipesForSnapping.AccessibleDescription = null;
      chkSelectPipesForSnapping.AccessibleName = null;
      resources.ApplyResources(chkSelectPipesForSnapping, "chkSelectPipesForSnapping");
      chkSelectPipesForSnapping.BackgroundImage = null;
      chkSelectPipesForSnapping.Font = null;
      chkSelectPipesForSnapping.Name = "chkSelectPipesForSnapping";
      chkSelectPipesForSnapping.UseVisualStyleBackColor = true;
      // 
      // chkRunSnapping
      // 
      chkRunSnapping.AccessibleDescription = null;
      chkRunSnapping.AccessibleName = null;
      resources.ApplyResources(chkRunSnapping, "chkRunSnapping");
      chkRunSnapping.BackgroundImage = null;
      chkRunSnapping.Font = null;
      chkRunSnapping.Name = "chkRunSnapping";
      chkRunSnapping.UseVisualStyleBackColor = true;
      // 
      // CreateMissingManholesReportDialog
      // 
      AcceptButton = m_btnOK;
      AccessibleDescription = null;
      AccessibleName = null;
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      resources.ApplyResources(this, "$this");
      BackgroundImage = null;
      Controls.Add(chkRunSnapping);
      Controls.Add(chkSelectPipesForSnapping);
      Controls.Add(dgvUnsnappedPipes);
      Controls.Add(numPipesUpdated);
      Controls.Add(numNewManholes);
      Controls.Add(label4);
      Controls.Add(label2);
      Controls.Add(label1);
      Controls.Add(m_btnOK);
      Font = null;
      Name = "CreateMissingManholesReportDialog";
      ((ISupportInitialize)dgvUnsnappedPipes).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    #endregion
  }
}
