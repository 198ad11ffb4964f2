/*
 * Shows the ground classes and segment classes of a class table file in two editable grids and
 * writes them back to the same file. Open loads the table and binds each grid to a BindingList
 * wrapping the table's own list. Edits, added rows and deleted rows therefore change the loaded
 * table directly. Save commits any pending cell edit and saves that table. Save stays disabled
 * until a load succeeds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;

namespace CalveNia.HE7Flooding2D.SegmentAndGroundClassEditing
{
    /// <summary>
    /// Edits the class table (table.xml) of a model definition or of a generated model: the
    /// ground classes and the segment classes, each in a grid, saved back to the file.
    /// </summary>
    public class SegmentAndGroundclassEditorForm : StandardApplicationDialog
    {
        /// <summary>
        /// Used in the open dialog's filter both as the pattern matching only files with this exact
        /// name and in the filter's label.
        /// </summary>
        private const string TABLE_FILE_NAME = "table.xml";

        private readonly Label m_fileLabel;
        private readonly DataGridView m_groundclassGrid;
        private readonly DataGridView m_segmentclassGrid;
        private readonly Button m_saveButton;
        /// <summary>
        /// Null until the first successful Open; replaced by each later one.
        /// </summary>
        private RisoSim_table m_table;
        private string m_fileName;

        public SegmentAndGroundclassEditorForm()
        {
            DialogHelpCode = FogHelpCodes.SegmentAndGroundclassEditor;
            Text = "Segment and ground classes";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(760, 560);

            // The file row and the button row size to their content, and the two grids share the
            // remaining height half and half.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(8) };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            var filePanel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            var openButton = new Button { Text = "Open...", AutoSize = true };
            openButton.Click += OnOpenClick;
            m_fileLabel = new Label { AutoSize = true, Margin = new Padding(6, 8, 3, 3) };
            filePanel.Controls.Add(openButton);
            filePanel.Controls.Add(m_fileLabel);

            m_groundclassGrid = CreateGrid();
            m_segmentclassGrid = CreateGrid();
            var groundBox = new GroupBox { Text = "Ground classes", Dock = DockStyle.Fill };
            groundBox.Controls.Add(m_groundclassGrid);
            var segmentBox = new GroupBox { Text = "Segment classes", Dock = DockStyle.Fill };
            segmentBox.Controls.Add(m_segmentclassGrid);

            // With right-to-left flow, Close sits rightmost and Save to its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            var closeButton = new Button { Text = "Close" };
            closeButton.Click += (sender, e) => Close();
            // Disabled until Open succeeds, so m_table and m_fileName are set whenever a save can
            // run.
            m_saveButton = new Button { Text = "Save", Enabled = false };
            m_saveButton.Click += OnSaveClick;
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(m_saveButton);

            layout.Controls.Add(filePanel, 0, 0);
            layout.Controls.Add(groundBox, 0, 1);
            layout.Controls.Add(segmentBox, 0, 2);
            layout.Controls.Add(buttons, 0, 3);
            Controls.Add(layout);
        }

        private static DataGridView CreateGrid()
        {
            // With automatic columns, each grid gets one column per public property of the bound
            // item type; new rows are added to the bound list.
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = true,
                AllowUserToAddRows = true,
                AllowUserToDeleteRows = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog
            {
                Filter = "Class table (" + TABLE_FILE_NAME + ")|" + TABLE_FILE_NAME + "|XML (*.xml)|*.xml",
                InitialDirectory = Fog2DStructureContext.Instance.Workspace2D
            })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                Open(dialog.FileName);
            }
        }

        /// <summary>
        /// Shows the classes of the given file.
        /// </summary>
        public void Open(string fileName)
        {
            RisoSim_table table;
            Exception exception;
            // On a failed load the error is shown and the current table, file name and grids are
            // left as they were.
            if (!RisoSim_table.LoadFromFile(fileName, out table, out exception))
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_table = table;
            m_fileName = fileName;
            m_fileLabel.Text = Path.GetFullPath(fileName);
            // BindingList wraps the list rather than copying it, so grid changes land in m_table's
            // own lists and nothing has to be copied back before saving.
            m_groundclassGrid.DataSource = new BindingList<TypClass_ground>(m_table.groundclasses);
            m_segmentclassGrid.DataSource = new BindingList<TypClass_segment>(m_table.segmentclasses);
            m_saveButton.Enabled = true;
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            // EndEdit commits a cell still being edited; without it the last typed value would not
            // be in the table when it is saved.
            m_groundclassGrid.EndEdit();
            m_segmentclassGrid.EndEdit();
            Exception exception;
            // Saves to the file the table was loaded from; a successful save shows no message.
            if (!m_table.SaveToFile(m_fileName, out exception))
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
