/*
 * Shows one value per network element as horizontal stacked bars and animates them over time. Each
 * bar is split into two parts: the current value and the rest up to the element's maximum, so the
 * full bar always spans MaxWert. The constructor picks a database and loads the elements and their
 * maximums through the SQL stored in the XML configuration. It then builds the chart. Animation
 * later queries values for a time window and writes them into the existing series slots. The group
 * combo box and the selection dialog only toggle each element's Anzeigen flag and then rebuild the
 * chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evdania.Gui.Controls;
using Evdania.HE_Viewer.Controls;
using System.Xml;
using System.Data.Common;
using C1.Win.C1Chart;
using System.Drawing;
using System.Drawing.Imaging;
using Evdania.Extran.Database;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Steuerelement, um Werte als animierte Balken anzuzeigen
    /// </summary>
    public class UcShowBalken : UcBasis
    {
        private DataSet dataset;
        private string dbPfadDateiname;
        private DatenbankManager datenbank;
        private string headerText;
        /// <summary>
        /// Configuration node. It needs the IstKnoten attribute and the SQLListe child, and may
        /// have a YAchse child for the value axis label.
        /// </summary>
        private XmlNode xmlBalken;
        private ChartDataSeries dscMax;
        private ChartDataSeries dscValue;
        /// <summary>
        /// Chooses whether group assignments are matched as nodes or as edges when filtering by
        /// group.
        /// </summary>
        private bool istKnoten;
        /// <summary>
        /// Parameterised query run on every animation step; parameter 0 is the window start and
        /// parameter 1 the window end.
        /// </summary>
        private DbCommand commandStep;
        private IEvdaniaSucheInNetzansicht netzansichtOwner;
        private List<string> gruppen;

        /// <summary>
        /// Holds every bar, visible or hidden, keyed by the element name from the first result
        /// column; Animation and the group filter both look up elements here by that name.
        /// </summary>
        private Dictionary<string, BalkenElement> werteListe = new Dictionary<string, BalkenElement>();

        public UcShowBalken(string header, XmlNode xmlBalken, DbCommand animationCommand, DatenbankManager dbManager = null)
            : base((IDockPageContainer)ViewerManager.Manager.MainForm)
        {
            InitializeComponent();
            if (dbManager == null)
            {
                datenbank = ViewerManager.Manager.AktuelleDatenbank;
            }
            else
            {
                datenbank = dbManager;
            }
            // Registers this view with the database. The Disposed handler wired in
            // InitializeComponent removes it again.
            datenbank.fensterListe.Add(this);
            lblDateiname.Text = datenbank.Basename;
            dbPfadDateiname = datenbank.Dateiname;
            headerText = header;
            this.Text = headerText;
            this.xmlBalken = xmlBalken;
            commandStep = animationCommand;
            // The attribute must exist and parse as a boolean; otherwise construction throws
            // before the chart is built.
            istKnoten = bool.Parse(xmlBalken.Attributes["IstKnoten"].Value);
            // CreateList must run before DisplayBalken, because DisplayBalken builds the series
            // from werteListe.
            CreateList();
            DisplayBalken();
            if (UcManager == null)
            {
                SetCustomUcManager(ViewerManager.Manager.ucTreeView.UcManagerDelegate);
            }
        }

        /// <summary>
        /// Expects column 0 to hold the name and column 1 the numeric maximum. Rows with a null
        /// maximum are skipped, and a repeated name makes Dictionary.Add throw. Every bar starts
        /// with Wert 0, so at first the whole bar is the remainder.
        /// </summary>
        private void CreateList()
        {
            string sql = xmlBalken.SelectSingleNode("SQLListe").InnerText;
            DbDataReader reader = datenbank.DB.ReadSelect(sql);
            if (reader != null)
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    if (!reader.IsDBNull(1))
                    {
                        double maxWert = reader.GetDouble(1);
                        BalkenElement element = new BalkenElement();
                        element.MaxWert = maxWert;
                        element.Wert = 0d;
                        element.Anzeigen = true;
                        werteListe.Add(name, element);
                    }
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Rebuilds both series from scratch. Clearing the series list first keeps repeated calls,
        /// after filtering or selection, from adding extra series.
        /// </summary>
        private void DisplayBalken()
        {
            // Inverting the chart area turns the bars horizontal. Stacking puts the value and the
            // remainder end to end: MaxWert 10 and Wert 3 give segments 3 and 7 that together
            // reach 10.
            c1Chart1.ChartArea.Inverted = true;
            c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
            c1Chart1.ChartGroups[0].Stacked = true;
            c1Chart1.ChartGroups[0].ChartData.SeriesList.Clear();
            c1Chart1.ChartArea.AxisX.Text = headerText;
            XmlNode yAchseXml = xmlBalken.SelectSingleNode("YAchse");
            if (yAchseXml != null)
            {
                c1Chart1.ChartArea.AxisY.Text = Achsenbeschriftung(yAchseXml);
            }
            else
            {
                c1Chart1.ChartArea.AxisY.Text = "Werte";
            }

            dscValue = c1Chart1.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            dscValue.Label = "Value";
            dscValue.LineStyle.Color = Color.Aqua;
            // dscValue carries the element names as its X values. dscMax enumerates its X
            // positions itself, so only its Y values are copied in.
            dscValue.AutoEnumerate = false;

            dscMax = c1Chart1.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            dscMax.Label = "Max";
            dscMax.AutoEnumerate = true;
            dscMax.LineStyle.Color = Color.LightGray;

            List<string> namen = new List<string>();
            List<double> restwerte = new List<double>();
            List<double> werte = new List<double>();
            int index = 0;
            // Indices are handed out consecutively to visible elements only, so Index equals the
            // element's position in the copied arrays. Animation depends on this mapping to
            // address the right slot.
            foreach (KeyValuePair<string, BalkenElement> eintrag in werteListe)
            {
                BalkenElement element = eintrag.Value;
                if (element.Anzeigen)
                {
                    namen.Add(eintrag.Key);
                    restwerte.Add(element.YMax);
                    werte.Add(element.Wert);
                    element.Index = index;
                    index++;
                }
            }
            // With no visible element both series stay empty.
            if (namen.Count > 0)
            {
                dscValue.X.CopyDataIn(namen.ToArray());
                dscValue.Y.CopyDataIn(werte.ToArray());
                dscMax.Y.CopyDataIn(restwerte.ToArray());
            }
        }

        /// <summary>
        /// The DisplayName attribute is required. The unit is appended in brackets when present,
        /// e.g. DisplayName "Durchfluss" with Unit "l/s" gives "Durchfluss [l/s]".
        /// </summary>
        private string Achsenbeschriftung(XmlNode achseXml)
        {
            string text = "";
            if (achseXml != null)
            {
                text = achseXml.SelectSingleNode("@DisplayName").Value;
                XmlNode unit = achseXml.SelectSingleNode("@Unit");
                if (unit != null)
                {
                    text += string.Format(" [{0}]", unit.Value);
                }
            }
            return text;
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The check is case-sensitive and only matches ".jpg". Every other name, ".JPG"
                // included, is saved as a Windows metafile.
                if (saveFileDialog1.FileName.EndsWith(".jpg"))
                {
                    c1Chart1.SaveImage(saveFileDialog1.FileName, ImageFormat.Jpeg);
                    return;
                }
                c1Chart1.SaveImage(saveFileDialog1.FileName, ImageFormat.Wmf);
            }
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            Image image = c1Chart1.GetImage(ImageFormat.Bmp);
            // Passing true keeps the image on the clipboard after the application exits.
            Clipboard.SetDataObject(image, true);
        }

        /// <summary>
        /// Also called from the Disposed handler with null event args, so it must not touch e.
        /// </summary>
        private void UcShowGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (datenbank != null)
            {
                datenbank.fensterListe.Remove(this);
            }
        }

        private void mnuHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HEViewer.GanglinienWeiterverwenden);
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            executeDelete();
        }

        /// <summary>
        /// Removes the highlighted series from the first chart group that has a highlight, and
        /// stops after that group. An out-of-range highlight index stops the search without
        /// removing anything. When a dataset exists, the table named by the series Tag is removed
        /// with it.
        /// </summary>
        private void executeDelete()
        {
            foreach (ChartGroup group in c1Chart1.ChartGroups.ChartGroupsCollection)
            {
                ChartData data = group.ChartData;
                if (data.HighLight.SeriesIndex >= 0)
                {
                    if (data.SeriesList.Count <= data.HighLight.SeriesIndex)
                    {
                        break;
                    }
                    if (dataset != null)
                    {
                        dataset.Tables.Remove(data.SeriesList[data.HighLight.SeriesIndex].Tag.ToString());
                    }
                    data.SeriesList.Remove(data.SeriesList[data.HighLight.SeriesIndex]);
                    break;
                }
            }
        }

        private void c1Chart1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                executeDelete();
            }
        }

        private void UcShowGraph_Load(object sender, EventArgs e)
        {
            menuStrip1.Visible = ViewerManager.Settings.FrmViewerMain.ShowMenueAktion;
            // The as-cast leaves netzansichtOwner null when the main form does not implement the
            // interface.
            netzansichtOwner = mainForm as IEvdaniaSucheInNetzansicht;
            SetCaption();
        }

        /// <summary>
        /// Queries values inside the window around the given time: a time of 12:00 with a delta of
        /// 5 minutes covers 11:55 to 12:05. Names not in werteListe are ignored. When a name
        /// appears in several rows, the last row read wins. Hidden elements keep their new Wert but
        /// are not written to the chart.
        /// </summary>
        public void Animation(DateTime aktuellerZeitpunkt, TimeSpan delta)
        {
            commandStep.Parameters[0].Value = aktuellerZeitpunkt - delta;
            commandStep.Parameters[1].Value = aktuellerZeitpunkt + delta;
            DbDataReader reader = datenbank.DB.ReadSelect(commandStep);
            while (reader.Read())
            {
                string name = reader.GetString(0);
                double wert = reader.GetDouble(1);
                BalkenElement element;
                if (werteListe.TryGetValue(name, out element))
                {
                    element.Wert = wert;
                }
            }
            reader.Close();

            foreach (KeyValuePair<string, BalkenElement> eintrag in werteListe)
            {
                if (eintrag.Value.Anzeigen)
                {
                    // Writes by the Index assigned in the last DisplayBalken call, so the series
                    // keep their length and only the Y values change. The remainder is recomputed
                    // from the new Wert.
                    dscValue.Y[eintrag.Value.Index] = eintrag.Value.Wert;
                    dscMax.Y[eintrag.Value.Index] = eintrag.Value.YMax;
                }
            }
        }

        private void mnuBalkenauswahl_Click(object sender, EventArgs e)
        {
            // The dialog receives the live dictionary. After OK the chart is rebuilt from whatever
            // Anzeigen flags the elements then hold.
            FrmBalkenauswahl frm = new FrmBalkenauswahl(werteListe);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DisplayBalken();
            }
        }

        private void cbGruppen_EnabledChanged(object sender, EventArgs e)
        {
            lblGruppen.Enabled = cbGruppen.Enabled;
        }

        private void cbGruppen_DropDown(object sender, EventArgs e)
        {
            // Reloads the group names each time the list opens, so groups created meanwhile
            // appear.
            RefreshGruppen();
        }

        private void cbGruppen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the "(Alle)" entry that RefreshGruppen always inserts first; choosing it
            // makes every element visible again.
            if (cbGruppen.SelectedIndex == 0)
            {
                foreach (KeyValuePair<string, BalkenElement> eintrag in werteListe)
                {
                    eintrag.Value.Anzeigen = true;
                }
                DisplayBalken();
                return;
            }

            string gruppe = string.Empty;
            // With no selection the group name stays empty.
            if (cbGruppen.SelectedIndex != -1)
            {
                gruppe = cbGruppen.SelectedItem.ToString();
            }
            this.Cursor = Cursors.WaitCursor;
            // Hides everything first, so only members of the chosen group end up visible.
            foreach (KeyValuePair<string, BalkenElement> eintrag in werteListe)
            {
                eintrag.Value.Anzeigen = false;
            }

            List<Gruppenzuordnung> zuordnungen = datenbank.DB.Gruppen.GetGruppe(gruppe);
            foreach (Gruppenzuordnung zuordnung in zuordnungen)
            {
                // A group can hold both nodes and edges; only assignments of the kind this view
                // shows are considered.
                bool passend = istKnoten ? zuordnung.IsKnoten : zuordnung.IsKante;
                if (!passend)
                {
                    continue;
                }
                BalkenElement element;
                if (werteListe.TryGetValue(zuordnung.ElementName, out element))
                {
                    element.Anzeigen = true;
                }
            }
            DisplayBalken();
            this.Cursor = Cursors.Default;
        }

        private void RefreshGruppen()
        {
            // When datenbank is null the combo box keeps its previous items, because they are only
            // replaced inside the check.
            gruppen = new List<string>();
            if (datenbank != null)
            {
                gruppen.Add("(" + Properties.Resources.Alle + ")");
                gruppen.AddRange(datenbank.DB.Gruppen.GetList());
                cbGruppen.Items.Clear();
                cbGruppen.Items.AddRange(gruppen.ToArray());
            }
        }

        #region Designer

        private IContainer components;
        private MenuStrip menuStrip1;
        private C1Chart c1Chart1;
        private ToolStripMenuItem mnuAktion;
        private ToolStripMenuItem mnuSave;
        private ToolStripMenuItem mnuCopy;
        private SaveFileDialog saveFileDialog1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblDateiname;
        private ToolStrip toolStrip1;
        private ToolStripButton btnSpeichern;
        private ToolStripMenuItem mnuDelete;
        private ToolStripButton btnDelete;
        private ToolStripButton btnCopy;
        private ToolStripMenuItem mnuTable;
        private ToolStripButton btnTable;
        private ToolStripButton btnHelp;
        private ToolTip toolTip1;
        private ToolStripMenuItem mnuBalkenauswahl;
        private ToolStripLabel lblGruppen;
        private ToolStripComboBox cbGruppen;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the menu items and their toolbar twins to the same handlers. It also ties the
        /// Disposed event to the deregistration in UcShowGraph_FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UcShowBalken));
            menuStrip1 = new MenuStrip();
            mnuAktion = new ToolStripMenuItem();
            mnuSave = new ToolStripMenuItem();
            mnuCopy = new ToolStripMenuItem();
            mnuDelete = new ToolStripMenuItem();
            mnuTable = new ToolStripMenuItem();
            c1Chart1 = new C1Chart();
            saveFileDialog1 = new SaveFileDialog();
            statusStrip1 = new StatusStrip();
            lblDateiname = new ToolStripStatusLabel();
            toolStrip1 = new ToolStrip();
            btnSpeichern = new ToolStripButton();
            btnCopy = new ToolStripButton();
            btnDelete = new ToolStripButton();
            btnTable = new ToolStripButton();
            btnHelp = new ToolStripButton();
            toolTip1 = new ToolTip(components);
            mnuBalkenauswahl = new ToolStripMenuItem();
            lblGruppen = new ToolStripLabel();
            cbGruppen = new ToolStripComboBox();
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)c1Chart1).BeginInit();
            statusStrip1.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            //
            // menuStrip1
            //
            menuStrip1.BackColor = SystemColors.Control;
            menuStrip1.Items.AddRange(new ToolStripItem[] { mnuAktion });
            resources.ApplyResources(menuStrip1, "menuStrip1");
            menuStrip1.Name = "menuStrip1";
            //
            // mnuAktion
            //
            mnuAktion.DropDownItems.AddRange(new ToolStripItem[] { mnuSave, mnuCopy, mnuDelete, mnuTable, mnuBalkenauswahl });
            mnuAktion.Name = "mnuAktion";
            resources.ApplyResources(mnuAktion, "mnuAktion");
            //
            // mnuSave
            //
            mnuSave.Name = "mnuSave";
            resources.ApplyResources(mnuSave, "mnuSave");
            mnuSave.Click += new EventHandler(mnuSave_Click);
            //
            // mnuCopy
            //
            mnuCopy.Name = "mnuCopy";
            resources.ApplyResources(mnuCopy, "mnuCopy");
            mnuCopy.Click += new EventHandler(mnuCopy_Click);
            //
            // mnuDelete
            //
            resources.ApplyResources(mnuDelete, "mnuDelete");
            mnuDelete.Name = "mnuDelete";
            mnuDelete.Click += new EventHandler(mnuDelete_Click);
            //
            // mnuTable
            //
            mnuTable.Name = "mnuTable";
            resources.ApplyResources(mnuTable, "mnuTable");
            //
            // c1Chart1
            //
            resources.ApplyResources(c1Chart1, "c1Chart1");
            c1Chart1.Interaction.Enabled = true;
            c1Chart1.Interaction.RotateData = "AxesAll;None;Left";
            c1Chart1.Interaction.ScaleData = "AxesAll;Control;Left";
            c1Chart1.Interaction.TranslationData = "AxesAll;Shift;Left";
            c1Chart1.Interaction.ZoomData = "AxesAll;Alt;Left";
            c1Chart1.Name = "c1Chart1";
            c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            c1Chart1.ToolTip.Enabled = true;
            c1Chart1.ToolTip.PlotElement = PlotElementEnum.Series;
            c1Chart1.KeyUp += new KeyEventHandler(c1Chart1_KeyUp);
            //
            // saveFileDialog1
            //
            saveFileDialog1.DefaultExt = "wmf";
            resources.ApplyResources(saveFileDialog1, "saveFileDialog1");
            //
            // statusStrip1
            //
            statusStrip1.Items.AddRange(new ToolStripItem[] { lblDateiname });
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Name = "statusStrip1";
            statusStrip1.SizingGrip = false;
            //
            // lblDateiname
            //
            lblDateiname.Name = "lblDateiname";
            resources.ApplyResources(lblDateiname, "lblDateiname");
            //
            // toolStrip1
            //
            toolStrip1.BackColor = SystemColors.Control;
            toolStrip1.Items.AddRange(new ToolStripItem[] { btnSpeichern, btnCopy, btnDelete, btnTable, btnHelp, lblGruppen, cbGruppen });
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            //
            // btnSpeichern
            //
            btnSpeichern.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(btnSpeichern, "btnSpeichern");
            btnSpeichern.Name = "btnSpeichern";
            btnSpeichern.Click += new EventHandler(mnuSave_Click);
            //
            // btnCopy
            //
            btnCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(btnCopy, "btnCopy");
            btnCopy.Name = "btnCopy";
            btnCopy.Click += new EventHandler(mnuCopy_Click);
            //
            // btnDelete
            //
            btnDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.Click += new EventHandler(mnuDelete_Click);
            //
            // btnTable
            //
            btnTable.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(btnTable, "btnTable");
            btnTable.Name = "btnTable";
            //
            // btnHelp
            //
            btnHelp.Alignment = ToolStripItemAlignment.Right;
            btnHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.Click += new EventHandler(mnuHelp_Click);
            //
            // mnuBalkenauswahl
            //
            mnuBalkenauswahl.Name = "mnuBalkenauswahl";
            resources.ApplyResources(mnuBalkenauswahl, "mnuBalkenauswahl");
            mnuBalkenauswahl.Click += new EventHandler(mnuBalkenauswahl_Click);
            //
            // lblGruppen
            //
            lblGruppen.Name = "lblGruppen";
            resources.ApplyResources(lblGruppen, "lblGruppen");
            //
            // cbGruppen
            //
            cbGruppen.Name = "cbGruppen";
            resources.ApplyResources(cbGruppen, "cbGruppen");
            cbGruppen.DropDown += new EventHandler(cbGruppen_DropDown);
            cbGruppen.SelectedIndexChanged += new EventHandler(cbGruppen_SelectedIndexChanged);
            cbGruppen.EnabledChanged += new EventHandler(cbGruppen_EnabledChanged);
            //
            // UcShowBalken
            //
            resources.ApplyResources(this, "$this");
            Controls.Add(c1Chart1);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Name = "UcShowBalken";
            this.Load += new EventHandler(UcShowGraph_Load);
            this.Disposed += delegate { UcShowGraph_FormClosing(this, null); };
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((ISupportInitialize)c1Chart1).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Balkenelement

        /// <summary>
        /// State of one bar: its maximum, its current value, its slot in the chart series and
        /// whether it is shown. YMax is derived as the part still missing to reach the maximum.
        /// </summary>
        public class BalkenElement
        {
            /// <summary>
            /// Koordinaten in der animierten Graphik
            /// </summary>
            public int Index { get; set; }
            
            /// <summary>
            /// Maximalwert des Balkens
            /// </summary>
            public double MaxWert { get; set; }

            /// <summary>
            /// Wert des Balkens
            /// </summary>
            public double Wert { get; set; }

            /// <summary>
            /// Yachse (Höhe), Restwert bis MaxWert
            /// </summary>
            public double YMax
            {
                get
                {
                    // MaxWert 10 and Wert 3 give 7. A Wert above MaxWert gives a negative
                    // remainder.
                    return MaxWert - Wert;
                }
            }

            /// <summary>
            /// gibt an, ob der Balkenwert angezeigt werden soll
            /// </summary>
            public bool Anzeigen { get; set; }
        }

        #endregion
    }
}
