/*
 * A table window for the viewer. It puts a FrmShowTable form inside a UcBasis control so the table
 * is placed and managed like the other viewer windows. Each public constructor first builds the
 * inner form for one kind of source: a reader, a view or table of a database, a DataSet with
 * details, or an SQL result. It then passes that form to the private constructor, which embeds it.
 * Most members only pass calls and values through to the inner form.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Evdania.Gui.Forms;
using Evdania.Viewer.Core;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// A table window of the viewer: the table window embedded in a viewer control, so it is
    /// placed and managed like the curve and bar windows.
    /// </summary>
    public class UcShowTable : UcBasis, IEvdaniaTableControl
    {
        private readonly FrmShowTable m_Tabelle;

        /// <summary>
        /// The base control gets the main form of the current manager, or null when there is none.
        /// </summary>
        private UcShowTable(FrmShowTable tabelle, string basename)
            : base(Evdania.Viewer.Core.ViewerManager.Manager?.MainForm)
        {
            m_Tabelle = tabelle;
            database = basename;
            Text = tabelle.Text;
            Size = new Size(800, 500);
            // A Form can be placed in another control only when it is not top-level; the border is
            // removed and it fills the control.
            tabelle.TopLevel = false;
            tabelle.FormBorderStyle = FormBorderStyle.None;
            tabelle.Dock = DockStyle.Fill;
            Controls.Add(tabelle);
            // An embedded form stays hidden until it is shown.
            tabelle.Show();
        }

        /// <summary>The rows of a reader (an element view), under the view's name.</summary>
        public UcShowTable(DbDataReader reader, string viewName, string titel, ViewModus mode, string was, string basename)
            : this(new FrmShowTable(null, reader, titel, viewName, mode, was, basename), basename)
        {
            TableText = viewName;
        }

        public UcShowTable(DatenbankManager db, DbDataReader reader, string name, string titel, ViewModus mode, string was, string basename)
            : this(new FrmShowTable(db, reader, titel, name, mode, was, basename), basename)
        {
            // TableText is set here and in the view and definition constructors; the DataSet
            // constructor leaves it unset.
            TableText = name;
        }

        /// <summary>A master table with its details.</summary>
        public UcShowTable(string basename, DataSet dataSet, ViewModus mode, DatenbankManager db, string titel)
            : this(new FrmShowTable(basename, dataSet, mode, db, titel), basename)
        {
        }

        /// <summary>The table or view of the database named in the definition.</summary>
        public UcShowTable(DatenbankManager db, string name, string titel, ViewModus mode, string was, string basename)
            : this(new FrmShowTable(db, titel, name, mode, was, basename), basename)
        {
            TableText = name;
        }

        /// <summary>The rows of a query result (SQL console).</summary>
        public UcShowTable(DbDataReader reader, string basename)
            : this(new FrmShowTable(null, reader, "SQL", "SQL", null, "SQL", basename), basename)
        {
            // A query result has no database, mode or view name, so "SQL" is used for the title,
            // name and kind.
            TableText = "SQL";
        }

        /// <summary>The window must be opened again to show current data.</summary>
        public bool RefreshTable { get; set; }

        /// <summary>Name of the table shown.</summary>
        public string TableText { get; set; }

        /// <summary>
        /// Selection lives in the inner form; this property only passes it through.
        /// </summary>
        public SelectionTabelleNetz Selection
        {
            get { return m_Tabelle.Selection; }
            set { m_Tabelle.Selection = value; }
        }

        public bool IsFormularOn { get { return m_Tabelle.IsFormularOn; } set { m_Tabelle.IsFormularOn = value; } }
        public C1TrueDBGrid Grid => m_Tabelle.Grid;
        public DataTable Table => m_Tabelle.Table;
        public string UniqueFenstername => m_Tabelle.UniqueFenstername;
        public Dictionary<string, double> ColumnsMitFaktor => m_Tabelle.ColumnsMitFaktor;
        public bool DoSetColPropFromEinstellungen { get { return m_Tabelle.DoSetColPropFromEinstellungen; } set { m_Tabelle.DoSetColPropFromEinstellungen = value; } }
        public bool ShowAggregateValues => m_Tabelle.ShowAggregateValues;
        public bool? IsKnotenTabelle { get { return m_Tabelle.IsKnotenTabelle; } set { m_Tabelle.IsKnotenTabelle = value; } }
        /// <summary>
        /// Set-only, like LabelGefiltertText: callers can change these footer texts but not read
        /// them.
        /// </summary>
        public string LabelAnzahlText { set { m_Tabelle.LabelAnzahlText = value; } }
        public string LabelDatenbankText { get { return m_Tabelle.LabelDatenbankText; } set { m_Tabelle.LabelDatenbankText = value; } }
        public string LabelGefiltertText { set { m_Tabelle.LabelGefiltertText = value; } }
        public void SetVergleichstabelleEnabled(bool value) => m_Tabelle.SetVergleichstabelleEnabled(value);
        public void SetFilterNetz2TabelleEnabled(bool value) => m_Tabelle.SetFilterNetz2TabelleEnabled(value);
        public void SetFilterAufAuswahlEnabled(bool value) => m_Tabelle.SetFilterAufAuswahlEnabled(value);
        public string Tabellentitel => m_Tabelle.Tabellentitel;
        public void SetFormularansichtImageTooltiptext(Image image, string text) => m_Tabelle.SetFormularansichtImageTooltiptext(image, text);
        public DataViewEnum DataViewDefaultState => m_Tabelle.DataViewDefaultState;
        /// <summary>
        /// These three calls fill and format the inner form's grid and footer.
        /// </summary>
        public void FillDataTable() => m_Tabelle.FillDataTable();
        public void SetWeitereGridDisplayColumnsEigenschaften() => m_Tabelle.SetWeitereGridDisplayColumnsEigenschaften();
        public void SetTabellenfussInfos() => m_Tabelle.SetTabellenfussInfos();
        public ToolStripComboBox ComboBoxGruppen => m_Tabelle.ComboBoxGruppen;
        public ToolStripButton ButtonNewGroup => m_Tabelle.ButtonNewGroup;
    }
}
