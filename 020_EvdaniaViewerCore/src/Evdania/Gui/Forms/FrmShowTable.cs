/*
 * Shows a DataTable in a C1TrueDBGrid inside its own window, with a tool bar and a footer that
 * BuildControls creates in code. Every constructor calls BuildControls first, so the controls
 * exist before anything touches them. Each constructor then sets the title, a unique window name
 * and the table, and creates an EvdaniaTableManager. The manager receives this form as
 * IEvdaniaTableControl, whose members expose the grid, the table, the footer labels and the button
 * switches. The real display work waits for Load: database windows call tableManager.Display,
 * while DataTable windows bind the grid themselves and then ask the manager for column properties
 * and the footer. Tool bar and menu clicks are forwarded to the manager, and derived windows
 * change behaviour through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1TrueDBGrid;
using Evdania.Gui.Controls;
using Evdania.IO;
using Evdania.Viewer.Core;

namespace Evdania.Gui.Forms
{
    /// <summary>
    /// A table of a result database in a window of its own: the grid with a tool bar (form view,
    /// groups, filters, comparison table, copy and CSV export) and a footer with the number of rows,
    /// the filter and the database. The work is done by the table manager.
    /// </summary>
    public class FrmShowTable : Form, IEvdaniaTableControl
    {
        protected C1TrueDBGrid grid;
        protected DataTable table;
        protected EvdaniaTableManager tableManager;
        /// <summary>
        /// The database constructors build this from the title, an underscore and the was argument.
        /// For example, title "Knoten" and was "Tabelle" give "Knoten_Tabelle"; the DataTable
        /// constructor leaves off the suffix.
        /// </summary>
        protected string uniqueFenstername = string.Empty;
        protected bool showAggregateValues = true;
        protected DataViewEnum dataViewDefaultState = DataViewEnum.Normal;
        protected bool doSetColPropFromEinstellungen = true;
        protected List<SpaltenInfo> listColumnInfos = new List<SpaltenInfo>();
        /// <summary>
        /// Handed out through ColumnsMitFaktor; the form itself never adds entries, so anything in
        /// it comes from whoever holds the dictionary.
        /// </summary>
        private readonly Dictionary<string, double> columnsMitFaktor = new Dictionary<string, double>();

        protected ToolStrip toolStrip;
        protected ToolStripButton btnFormular;
        protected ToolStripButton btnVerglTabelle;
        protected ToolStripButton btnNewGroup;
        protected ToolStripButton btnFilterNetz2Tabelle;
        protected ToolStripButton btnFilterAufAuswahl;
        protected ToolStripComboBox cbGruppen;
        protected ToolStripDropDownButton mnuExtras;
        protected ToolStripMenuItem mnuFormular;
        protected ToolStripMenuItem mnuVerglTabelle;
        protected ToolStripMenuItem mnuVergleichgruppenErzeugen;
        protected ToolStripMenuItem mnuFilterEntfernen;
        protected ToolStripMenuItem mnuKopieren;
        protected ToolStripMenuItem mnuCsvExport;
        protected Label lblAnzahl;
        protected Label lblGefiltert;
        protected Label lblDatenbank;
        /// <summary>
        /// These three are set only by the mass-evaluation constructor and stay null for every
        /// other kind of window.
        /// </summary>
        private readonly XmlDocument m_ViewDefinition;
        private readonly XmlNode m_ViewNode;
        private readonly string m_HelpInfo;

        /// <summary>Only for the designer of derived windows.</summary>
        public FrmShowTable()
        {
            // No table manager is created here, so the null-conditional click handlers do nothing
            // on such a form.
            BuildControls();
        }

        /// <summary>The table or view <paramref name="was"/> of the database.</summary>
        public FrmShowTable(DatenbankManager datenbank, string text, string title, ViewModus mode, string was, string dateiname)
            : this(datenbank, (DbDataReader)null, text, title, mode, was, dateiname)
        {
        }

        /// <summary>A table read by the given reader (null: by the table manager from the definition).</summary>
        public FrmShowTable(DatenbankManager datenbank, DbDataReader reader, string text, string title, ViewModus mode, string was, string dateiname)
        {
            BuildControls();
            Text = text;
            Tabellentitel = title;
            uniqueFenstername = (title ?? text ?? "Tabelle") + "_" + was;
            // The DataTable is named after the title, else after was, else "Tabelle".
            table = new DataTable(title ?? was ?? "Tabelle");
            // A reader is opened here only when none was passed, the database is open and a title
            // is given; otherwise the manager gets a null reader.
            if (reader == null && datenbank?.DB != null && datenbank.DB.IsOpen && !string.IsNullOrEmpty(title))
            {
                // Without a reader the table or view is read as its definition says: its SQL, else the table itself.
                XmlNode definition = mode?.Config?.SelectSingleNode(string.Format("/Viewdefinition/{0}[@Name=\"{1}\"]", was, title));
                XmlNode sql = definition?.SelectSingleNode("SQL");
                // An SQL child of the definition wins; without one the whole table of that name is
                // read.
                reader = sql != null ? datenbank.DB.ReadSelect(sql.InnerText) : datenbank.DB.ReadTable(title);
            }
            tableManager = new EvdaniaTableManager(this, reader, mode, was, datenbank, dateiname);
            tableManager.Fenstertitel = title;
            // Display runs on Load rather than in the constructor, so the grid is only filled once
            // the window handle exists.
            Load += (s, e) => tableManager.Display();
            // Closing the window releases the reader that the manager holds, including one opened
            // in this constructor.
            FormClosed += (s, e) => tableManager.CloseReader();
        }

        /// <summary>
        /// A table computed elsewhere (mass evaluation), shown with the columns of the view node of
        /// the given view definition.
        /// </summary>
        public FrmShowTable(DataTable daten, string text, string title, XmlDocument viewDefinition, XmlNode viewNode,
            bool showAggregate, string helpInfo, string directory)
        {
            BuildControls();
            Text = text;
            Tabellentitel = title;
            uniqueFenstername = title ?? text ?? "Tabelle";
            table = daten;
            m_ViewDefinition = viewDefinition;
            m_ViewNode = viewNode;
            m_HelpInfo = helpInfo;
            showAggregateValues = showAggregate;
            LabelDatenbankText = directory;
            // The manager gets no reader, mode or database, "Massenauswertung" as the kind and the
            // directory in place of a file name; the table already holds the data.
            tableManager = new EvdaniaTableManager(this, (DbDataReader)null, null, "Massenauswertung", null, directory);
            tableManager.Fenstertitel = title;
            // Columns from the view definition are only applied when both the document and the
            // node are given; otherwise the grid shows the table as it is.
            if (viewDefinition != null && viewNode != null)
            {
                tableManager.SetConfigData(viewDefinition, viewNode);
            }
            // Display is not called here. The grid is bound directly first, so that column
            // properties can be set on existing columns, and the footer is filled afterwards.
            Load += (s, e) =>
            {
                grid.DataSource = table;
                SetWeitereGridDisplayColumnsEigenschaften();
                SetTabellenfussInfos();
            };
        }

        /// <summary>A table computed elsewhere (e.g. the values of a curve), shown as it is.</summary>
        public FrmShowTable(DataTable daten, string text, string title)
            : this(daten, text, string.IsNullOrEmpty(title) ? text : title, null, null, true, null, null)
        {
        }

        /// <summary>A master table with its detail table, shown hierarchically.</summary>
        public FrmShowTable(string basename, DataSet dataSet, ViewModus mode, DatenbankManager datenbank, string titel)
        {
            BuildControls();
            Text = titel;
            Tabellentitel = titel;
            // The window name combines the title with the data set name, so two data sets shown
            // under the same title still get different names.
            uniqueFenstername = titel + "_" + dataSet.DataSetName;
            // The first table of the set is the master. An empty set gives an empty table named
            // after the set.
            table = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable(dataSet.DataSetName);
            // This path passes the whole data set to the manager and registers no FormClosed
            // handler.
            tableManager = new EvdaniaTableManager(this, dataSet, mode, datenbank, basename);
            tableManager.Fenstertitel = titel;
            Load += (s, e) => tableManager.Display();
        }

        /// <summary>
        /// Builds the grid, the tool bar and the footer, and routes every tool bar and menu event
        /// to the manager or to the selection.
        /// </summary>
        private void BuildControls()
        {
            SuspendLayout();
            grid = new C1TrueDBGrid { Dock = DockStyle.Fill, Name = "grid" };
            toolStrip = new ToolStrip { Dock = DockStyle.Top };
            btnFormular = new ToolStripButton("Formular");
            btnVerglTabelle = new ToolStripButton("Vergleichstabelle");
            btnNewGroup = new ToolStripButton("Neue Gruppe");
            btnFilterNetz2Tabelle = new ToolStripButton("Netz → Tabelle");
            btnFilterAufAuswahl = new ToolStripButton("Auf Auswahl");
            cbGruppen = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            mnuExtras = new ToolStripDropDownButton("Extras");
            mnuFormular = new ToolStripMenuItem("Formularansicht");
            mnuVerglTabelle = new ToolStripMenuItem("Vergleichstabelle");
            mnuVergleichgruppenErzeugen = new ToolStripMenuItem("Vergleichsgruppen erzeugen") { Visible = false };
            mnuFilterEntfernen = new ToolStripMenuItem("Filter entfernen");
            mnuKopieren = new ToolStripMenuItem("Kopieren");
            mnuCsvExport = new ToolStripMenuItem("CSV-Export");
            // The Extras menu repeats the form view and comparison buttons, so IsFormularOn and
            // SetVergleichstabelleEnabled keep both in step.
            mnuExtras.DropDownItems.AddRange(new ToolStripItem[] { mnuFormular, mnuVerglTabelle, mnuVergleichgruppenErzeugen, mnuFilterEntfernen, mnuKopieren, mnuCsvExport });
            toolStrip.Items.AddRange(new ToolStripItem[] { btnFormular, btnVerglTabelle, new ToolStripSeparator(), cbGruppen, btnNewGroup, new ToolStripSeparator(), btnFilterNetz2Tabelle, btnFilterAufAuswahl, mnuExtras });
            var footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 22 };
            lblAnzahl = new Label { AutoSize = true };
            lblGefiltert = new Label { AutoSize = true };
            lblDatenbank = new Label { AutoSize = true };
            footer.Controls.AddRange(new Control[] { lblAnzahl, lblGefiltert, lblDatenbank });
            // The grid with DockStyle.Fill is added before the tool strip and the footer, so those
            // two claim the top and bottom edges and the grid fills the rest.
            Controls.Add(grid);
            Controls.Add(toolStrip);
            Controls.Add(footer);
            Size = new Size(800, 500);

            // Each handler uses ?., so clicks on a form without a table manager are ignored
            // instead of throwing.
            btnFormular.Click += (s, e) => tableManager?.ChangeGridView();
            mnuFormular.Click += (s, e) => tableManager?.ChangeGridView();
            btnVerglTabelle.Click += (s, e) => tableManager?.OpenVergleichstabelle();
            mnuVerglTabelle.Click += (s, e) => tableManager?.OpenVergleichstabelle();
            mnuVergleichgruppenErzeugen.Click += (s, e) => VergleichsgruppenErzeugen();
            btnNewGroup.Click += (s, e) => tableManager?.ExecuteNewGroup();
            // Goes to Selection, not to the manager, and does nothing until Selection has been
            // set.
            btnFilterNetz2Tabelle.Click += (s, e) => Selection?.FilterTabelle();
            btnFilterAufAuswahl.Click += (s, e) => tableManager?.ExecuteAufAuswahlSelektieren();
            mnuFilterEntfernen.Click += (s, e) => tableManager?.ExecuteFilterEntfernen();
            mnuKopieren.Click += (s, e) => tableManager?.CopyIntoClipboard(MyCopyTableKind.AsSeen);
            mnuCsvExport.Click += (s, e) => CsvExport();
            cbGruppen.SelectedIndexChanged += (s, e) => tableManager?.DoGridFilterChanged();
            grid.MouseDown += (s, e) => tableManager?.DoGridMouseDown(e);
            // DoubleClick supplies no mouse position, so the manager gets a synthesized
            // left-button double click at 0,0.
            grid.DoubleClick += (s, e) => tableManager?.DoGridMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            ResumeLayout(false);
        }

        /// <summary>
        /// Asks for a target file named after the table title and writes the grid as currently
        /// shown; cancelling the dialog writes nothing.
        /// </summary>
        private void CsvExport()
        {
            using (var dlg = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = Tabellentitel + ".csv" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // The using block disposes the writer once the export returns, even if the export
                // throws.
                using (var writer = new CSVWriter(dlg.FileName))
                {
                    tableManager.CSVExportWieAnsicht(writer, false);
                }
            }
        }

        #region IEvdaniaTableControl

        /// <summary>
        /// The getter reads only the menu item; the setter checks the menu item and the button
        /// together.
        /// </summary>
        public bool IsFormularOn
        {
            get { return mnuFormular.Checked; }
            set { mnuFormular.Checked = value; btnFormular.Checked = value; }
        }

        public C1TrueDBGrid Grid => grid;

        public DataTable Table => table;

        public string UniqueFenstername => uniqueFenstername;

        public Dictionary<string, double> ColumnsMitFaktor => columnsMitFaktor;

        public bool DoSetColPropFromEinstellungen
        {
            get { return doSetColPropFromEinstellungen; }
            set { doSetColPropFromEinstellungen = value; }
        }

        public bool ShowAggregateValues => showAggregateValues;

        /// <summary>
        /// Nullable, so null stands for not yet decided, besides true and false.
        /// </summary>
        public bool? IsKnotenTabelle { get; set; }

        /// <summary>
        /// Write-only: the footer count can be set through the interface but not read back.
        /// </summary>
        public string LabelAnzahlText
        {
            set { lblAnzahl.Text = value; }
        }

        public string LabelDatenbankText
        {
            get { return lblDatenbank.Text; }
            set { lblDatenbank.Text = value; }
        }

        public string LabelGefiltertText
        {
            set { lblGefiltert.Text = value; }
        }

        public SelectionTabelleNetz Selection { get; set; }

        public void SetVergleichstabelleEnabled(bool value)
        {
            // The chained assignment enables or disables the button and the menu item together.
            btnVerglTabelle.Enabled = mnuVerglTabelle.Enabled = value;
        }

        public void SetFilterNetz2TabelleEnabled(bool value)
        {
            btnFilterNetz2Tabelle.Enabled = value;
        }

        public void SetFilterAufAuswahlEnabled(bool value)
        {
            btnFilterAufAuswahl.Enabled = value;
        }

        /// <summary>
        /// Starts empty and is set only by the constructors or by derived windows.
        /// </summary>
        public string Tabellentitel { get; protected set; } = string.Empty;

        public void SetFormularansichtImageTooltiptext(Image image, string text)
        {
            btnFormular.Image = image;
            btnFormular.ToolTipText = text;
        }

        public DataViewEnum DataViewDefaultState => dataViewDefaultState;

        /// <summary>
        /// This and the two hooks below use the manager's general versions by default; derived
        /// windows override them for special tables. The mass-evaluation Load handler also calls
        /// the overridden versions.
        /// </summary>
        public virtual void FillDataTable()
        {
            tableManager.FillDataTableAllgemein();
        }

        public virtual void SetWeitereGridDisplayColumnsEigenschaften()
        {
            tableManager.SetWeitereGridDisplayColumnsEigenschaftenAllgemein();
        }

        public virtual void SetTabellenfussInfos()
        {
            tableManager.SetTabellenfussInfosAllgemein();
        }

        public ToolStripComboBox ComboBoxGruppen => cbGruppen;

        public ToolStripButton ButtonNewGroup => btnNewGroup;

        #endregion

        /// <summary>Puts the columns back into the layout of the definition.</summary>
        protected virtual void ResetGridLayout()
        {
            // Calls the manager without a null check, so it needs a window built by one of the
            // constructors with data.
            tableManager.ResetGridLayoutAllgemein();
        }

        /// <summary>Creates groups from the comparison; only comparison tables have any.</summary>
        protected virtual void VergleichsgruppenErzeugen()
        {
        }
    }
}
