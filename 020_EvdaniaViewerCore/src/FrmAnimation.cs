/*
 * Lets the user choose node and edge colouring definitions, edit their colour conditions in two
 * grids, pick bars and hydrograph options, and then run a stepped animation in the same window.
 * The constructor fills both combo boxes from XML definition lists and binds each grid to its own
 * DataTable. It then selects the first real entry, which loads the stored conditions from the
 * current database through the query object. btnOK_Click copies all choices into Einstellungen,
 * builds a new Animation and locks the configuration controls. The steering tab then drives that
 * Animation through the timer, step, reset and trackbar, until btnEinstellungen or closing the
 * form stops it.
 */
using System;
using Evdania.Gui.Forms;
using System.ComponentModel;
using System.Windows.Forms;
#region Evdania Usings
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Xml;
using C1.Win.C1Chart;
using C1.Win.C1List;
using C1.Win.C1TrueDBGrid;
using Evdania.Extran.Data.DataObjects;
using Evdania.Gui.Controls;
using Evdania.IO;
#endregion Evdania Usings

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Einstellungen für die Animation.
    /// </summary>
    public partial class FrmAnimation : Form
    {
        /// <summary>
        /// Definitions from NetzEinfaerben; only those with an Animation child element end up in
        /// cbKnoten.
        /// </summary>
        private List<XmlNode> listeKnotenDefinition;
        private List<XmlNode> listeKantenDefinition;
        /// <summary>
        /// This same DataTable object is bound to gridKnoten and assigned to Einstellungen on OK,
        /// so grid edits are what the animation receives.
        /// </summary>
        private DataTable tableKnoten;  // Hier werden die Knoten-Einfärbungen verwaltet
        private DataTable tableKanten;  // Hier werden die Kanten-Einfärbungen verwaltet
        /// <summary>
        /// Reads and writes colouring conditions; created once in the constructor for the database
        /// that is current at that moment.
        /// </summary>
        private EinfaerbungAbfrage abfrage;
        /// <summary>
        /// Cached in the constructor so SetControlStateAnimation re-enables chkLaengsschnitt only
        /// when a longitudinal-section definition exists.
        /// </summary>
        private bool laengsschnittDefinitionVorhanden;
        /// <summary>
        /// The single open form; cleared in FrmAnimation_FormClosed so the next ShowInstance builds
        /// a fresh one.
        /// </summary>
        private static FrmAnimation instance;
        /// <summary>
        /// Enabled state of the assistant buttons captured when the animation starts; it depends on
        /// the combo selection, so it cannot be rebuilt from the state flag alone.
        /// </summary>
        private bool saveAssistentKanten;
        private bool saveAssistentKnoten;

        /// <summary>
        /// Entry point, since the constructor is private: creates and shows the form non-modally if
        /// none is open, otherwise brings the existing one to the front.
        /// </summary>
        public static void ShowInstance()
        {
            if (instance == null)
            {
                instance = new FrmAnimation();
                instance.Show();
            }
            else
            {
                instance.Activate();
            }
        }

        /// <summary>
        /// Order matters here: abfrage and both tables must exist before the combo indexes are set,
        /// because SelectedIndexChanged immediately reads conditions into the table.
        /// </summary>
        private FrmAnimation()
        {
            InitializeComponent();
            if (ViewerManager.Manager != null && ViewerManager.Manager.Icon != null)
                this.Icon = ViewerManager.Manager.Icon;

            // Daten-Container definieren:
            listeKnotenDefinition = NetzEinfaerben.GetListeKnotendefinition();
            listeKantenDefinition = NetzEinfaerben.GetListeKantendefinition();

            // Combobox Aufbau Knoten:
            cbKnoten.Items.Add(new Animation.EinfaerbenItem(@"", null));
            // Index 0 of the combo is a blank item with no XML, meaning no node colouring;
            // handlers test SelectedIndex > 0 to skip it.
            foreach (XmlNode xmlNode in listeKnotenDefinition)
            {
                XmlNode xmlAnimationsInfo = xmlNode.SelectSingleNode("Animation");
                if (xmlAnimationsInfo != null)
                {
                    string displayName;
                    // A DisplayName on the Animation element takes precedence over the
                    // definition's own DisplayName attribute.
                    XmlNode xmlDisplayNameInAnimation = xmlAnimationsInfo.SelectSingleNode("@DisplayName");
                    if (xmlDisplayNameInAnimation != null)
                    {
                        // DisplayName, die wirklich angezeigt wird (es muss nicht die identisch mit dem in Viewer.Base sein)
                        displayName = xmlDisplayNameInAnimation.Value;
                    }
                    else
                    {
                        // DisplayName, so wie in Viewer.Base eingestellt
                        displayName = xmlNode.SelectSingleNode("@DisplayName").Value;
                    }
                    // The item keeps the whole definition node, later retrieved through its XML
                    // property.
                    cbKnoten.Items.Add(new Animation.EinfaerbenItem(displayName, xmlNode));
                }
            }

            // Combobox Aufbau Kanten:
            cbKanten.Items.Add(new Animation.EinfaerbenItem(@"", null));
            // Same construction as for nodes, using the edge definitions.
            foreach (XmlNode xmlNode in listeKantenDefinition)
            {
                XmlNode xmlAnimationsInfo = xmlNode.SelectSingleNode("Animation");
                if (xmlAnimationsInfo != null)
                {
                    string displayName;
                    XmlNode xmlDisplayNameInAnimation = xmlAnimationsInfo.SelectSingleNode("@DisplayName");
                    if (xmlDisplayNameInAnimation != null)
                    {
                        // DisplayName, die wirklich angezeigt wird (es muss nicht die identisch mit dem in Viewer.Base sein)
                        displayName = xmlDisplayNameInAnimation.Value;
                    }
                    else
                    {
                        // DisplayName, so wie in Viewer.Base eingestellt
                        displayName = xmlNode.SelectSingleNode("@DisplayName").Value;
                    }
                    cbKanten.Items.Add(new Animation.EinfaerbenItem(displayName, xmlNode));
                }
            }

            // Einstellungen
            this.Einstellungen = new AnimationEinstellungen();

            // Abfrage-Object
            abfrage = new ViewerEinfaerbungAbfrage(ViewerManager.Manager.AktuelleDatenbank);

            // Each call creates a table, binds it to the grid and configures the colour and locked
            // columns.
            tableKnoten = PrepareGrid(gridKnoten);
            tableKanten = PrepareGrid(gridKanten);
            // Selecting index 1 raises SelectedIndexChanged, which loads the stored conditions of
            // the first listed definition. When only the blank item exists, nothing is selected.
            if (cbKnoten.Items.Count > 1) cbKnoten.SelectedIndex = 1;
            if (cbKanten.Items.Count > 1) cbKanten.SelectedIndex = 1;

            // Balkenliste
            foreach (string balken in Animation.GetBalkenliste(ViewerManager.Manager.AktuelleDatenbank))
            {
                // One row per bar name; btnOK_Click reads column 0 of the checked rows back.
                lstBalken.AddItem(balken);
            }
            // Without a longitudinal-section definition the option is forced off and disabled for
            // the lifetime of the form.
            laengsschnittDefinitionVorhanden = Animation.GetLaengsschnittAnimationXmlNode(ViewerManager.Manager.AktuelleDatenbank) != null;
            if (!laengsschnittDefinitionVorhanden)
            {
                chkLaengsschnitt.Checked = false;
                chkLaengsschnitt.Enabled = false;
            }
            // Steuerungstab unsichtbar, auf diesen wird gewechselt, wenn die
            // Animation gestartet wird.
            tabControl1.TabPages.Remove(tabPageSteuerung);
        }

        /// <summary>
        /// state true means an animation is active: configuration controls are disabled and
        /// btnEinstellungen becomes the way back. The saved assistant states are only meaningful
        /// after a call with true.
        /// </summary>
        private void SetControlStateAnimation(bool state)
        {
            btnOK.Enabled = !state;
            btnEinstellungen.Enabled = state;
            cbKanten.Enabled = !state;
            cbKnoten.Enabled = !state;
            chkGanglinien.Enabled = !state;
            // Re-enabling still respects whether a longitudinal-section definition exists.
            chkLaengsschnitt.Enabled = !state && laengsschnittDefinitionVorhanden;
            gridKanten.Enabled = !state;
            gridKnoten.Enabled = !state;
            lstBalken.Enabled = !state;
            txtGangliniendauer.Enabled = !state;

            if (state)
            {
                // Remember the current enabled states before disabling them, so the false branch
                // can restore exactly these values.
                saveAssistentKanten = btnAssistentKanten.Enabled;
                saveAssistentKnoten = btnAssistentKnoten.Enabled;
                btnAssistentKanten.Enabled = !state;
                btnAssistentKnoten.Enabled = !state;
            }
            else
            {
                btnAssistentKanten.Enabled = saveAssistentKanten;
                btnAssistentKnoten.Enabled = saveAssistentKnoten;
            }
        }

        /// <summary>
        /// Copies the UI into Einstellungen and starts the animation. The blank combo item carries
        /// null XML, so choosing it passes no definition.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // ButtonOK
            if (cbKnoten.SelectedItem != null)
                this.Einstellungen.KnotenDefinition = (cbKnoten.SelectedItem as Animation.EinfaerbenItem).XML;
            else
                this.Einstellungen.KnotenDefinition = null;

            if (cbKanten.SelectedItem != null)
                this.Einstellungen.KantenDefinition = (cbKanten.SelectedItem as Animation.EinfaerbenItem).XML;
            else
                this.Einstellungen.KantenDefinition = null;

            // The grid tables themselves are assigned, not snapshots; DataTable is a reference
            // type.
            this.Einstellungen.TableKnoten = tableKnoten;
            this.Einstellungen.TableKanten = tableKanten;
            this.Einstellungen.AnimateGanglinien = chkGanglinien.Checked;
            this.Einstellungen.AnimateLaengsschnitt = chkLaengsschnitt.Checked;
            // Minutes are half the entered value, with integer division applied after the cast: 60
            // gives 30 minutes, 45 gives 22 minutes.
            this.Einstellungen.GanglinieDauer = new TimeSpan(0, (int)txtGangliniendauer.Value / 2, 0);
            this.Einstellungen.Balken = new List<string>();

            // In checkbox selection mode these are the checked rows; the bar name comes from
            // column 0.
            foreach (int indexBalkenAnimiert in lstBalken.SelectedIndices)
            {
                var name = lstBalken.GetItemText(indexBalkenAnimiert, 0);
                this.Einstellungen.Balken.Add(name);
            }

            // Einstellungen must be complete at this point, because the Animation is constructed
            // from it.
            StartAnimation();

            SetControlStateAnimation(true);
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which stops any animation, and then FormClosed, which
            // clears the single instance.
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// Created in the constructor and overwritten field by field on each OK before the
        /// Animation is built.
        /// </summary>
        public AnimationEinstellungen Einstellungen { get; set; }

        /// <summary>
        /// The hydrograph duration can only be edited while hydrograph animation is chosen.
        /// </summary>
        private void chkGanglinien_CheckedChanged(object sender, EventArgs e)
        {
            txtGangliniendauer.Enabled = chkGanglinien.Checked;
            lblGangliniendauer.Enabled = chkGanglinien.Checked;
        }

        /// <summary>
        /// While running, only Pause is usable; Start, Step and the return to settings are disabled
        /// so the animation is not stepped or torn down between ticks.
        /// </summary>
        private void RunTimer(bool run)
        {
            btnPause.Enabled = run;
            btnStart.Enabled = !run;
            btnStep.Enabled = !run;
            btnEinstellungen.Enabled = !run;
            if (run)
                timer1.Start();
            else
                timer1.Stop();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            RunTimer(true);
        }

        private void btnStep_Click(object sender, EventArgs e)
        {
            // Step returns false when no further step exists; trackbar and time display then stay
            // unchanged.
            if (!animation.Step()) return;
            IncrementTrackbar();
            SetZeitpunkt();
        }

        /// <summary>
        /// Rewinds the animation and the trackbar; setting Value in code does not raise Scroll, so
        /// SetzeStep is not called again.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            animation.Reset();
            trackBar1.Value = 0;
            SetZeitpunkt();
        }

        private void SetZeitpunkt()
        {
            // Shows hour, minute, day and month, for example "14:05 03.07.".
            txtZeitpunkt.Text = animation.AktuellerZeitpunkt.ToString(@"HH:mm dd.MM.");
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            RunTimer(false);
        }

        private bool inIncrement = false;

        private void IncrementTrackbar()
        {
            inIncrement = true;
            // TrackBar throws if Value would exceed Maximum, which StartAnimation sets to the
            // animation's step count.
            ++trackBar1.Value;
            inIncrement = false;
        }

        /// <summary>
        /// Each tick advances one step and updates the time and trackbar; once Step reports no more
        /// steps, the timer stops and the buttons revert.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (animation.Step())
            {
                SetZeitpunkt();
                IncrementTrackbar();
            }
            else
            {
                // Animation theoretisch abgeschlossen.
                RunTimer(false);
            }
        }

        /// <summary>
        /// Timer.Interval must be greater than zero, hence the check; "500" gives a tick every 500
        /// ms.
        /// </summary>
        private void txtTimer_TextChanged(object sender, EventArgs e)
        {
            int timer;
            // Text that does not parse as a positive integer leaves the interval unchanged.
            if (int.TryParse(txtTimer.Text, out timer) && timer > 0)
                timer1.Interval = timer;
        }

        /// <summary>
        /// Dragging the trackbar jumps the animation directly to that step index.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            animation.SetzeStep(trackBar1.Value);
            SetZeitpunkt();
        }

        /// <summary>
        /// Null until the first OK; a new instance is created on every start.
        /// </summary>
        Animation animation;
        /// <summary>
        /// Builds a fresh Animation from Einstellungen and shows the steering tab. Writing txtTimer
        /// raises TextChanged, which writes the same interval back.
        /// </summary>
        private void StartAnimation()
        {
            Cursor = Cursors.WaitCursor;

            // Animation starten
            tabControl1.TabPages.Add(tabPageSteuerung);

            animation = new Animation(ViewerManager.Manager.AktuelleDatenbank, this.Einstellungen);
            txtTimer.Text = timer1.Interval.ToString();

            // Quasi Autoreset
            trackBar1.Maximum = animation.MaxAnzahlSteps;
            // Trackbar positions run from 0 to the number of steps, one per step; the time text
            // stays blank until the first step.
            trackBar1.Value = 0;
            txtZeitpunkt.Text = string.Empty;

            tabControl1.SelectTab(tabPageSteuerung);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Stops the timer, closes the animation if one was created, and hides the steering tab
        /// again; it also runs when no animation was ever started.
        /// </summary>
        private void StopAnimation()
        {
            timer1.Stop();
            if (animation != null)
                animation.Close();

            tabControl1.TabPages.Remove(tabPageSteuerung);
        }

        /// <summary>
        /// Unlocks the configuration controls first, then ends the running animation.
        /// </summary>
        private void btnEinstellungen_Click(object sender, EventArgs e)
        {
            SetControlStateAnimation(false);
            StopAnimation();
        }

        /// <summary>
        /// Wird aufgerufen, wenn Formular geschlossen wird, um die Animation
        /// auf jeden Fall anzuhalten.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmAnimationEinstellungen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including Abort and the window close button.
            StopAnimation();
        }

        /// <summary>
        /// Berechnet die die statistische Häufigkeitsverteilung für Knoten mit dem
        /// ausgewählten Einfärbemodus.
        /// Das Ergebnis wird in die Anzeige txtStatistikKnoten geschrieben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStatistikKnoten_Click(object sender, EventArgs e)
        {
            // Index 0 is the blank item and has no definition to evaluate.
            if (cbKnoten.SelectedIndex > 0)
            {
                var xmlNode = (cbKnoten.SelectedItem as Animation.EinfaerbenItem).XML;
                EinfaerbenAssistentManager manager = new EinfaerbenAssistentManager(txtStatistikKnoten, tableKnoten, xmlNode);
                manager.ShowStatistik();
            }
        }

        /// <summary>
        /// The assistant and statistics buttons are enabled only when the definition has a
        /// Statistik child. Any real selection reloads stored conditions, and the blank item
        /// empties the table.
        /// </summary>
        private void cbKnoten_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbKnoten.SelectedIndex > 0)
            {
                var xmlNode = (cbKnoten.SelectedItem as Animation.EinfaerbenItem).XML;
                if (xmlNode.SelectSingleNode(@"Statistik") != null)
                    btnAssistentKnoten.Enabled = true;
                else
                    btnAssistentKnoten.Enabled = false;
                btnStatistikKnoten.Enabled = btnAssistentKnoten.Enabled;
                ReadEinfaerbungenInTable(xmlNode, tableKnoten, txtStatistikKnoten);
            }
            else
            {
                btnAssistentKnoten.Enabled = false;
                btnStatistikKnoten.Enabled = false;
                tableKnoten.Clear();
            }
        }

        /// <summary>
        /// Returns the bound table so the caller keeps the same object the grid edits.
        /// </summary>
        private DataTable PrepareGrid(C1TrueDBGrid grid)
        {
            DataTable table = NetzEinfaerben.CreateTable(false);

            grid.DataSource = table;
            grid.Rebind(false);

            // Farbauswahl
            ColorPicker picker = new ColorPicker();
            picker.SetTopmost();
            grid.Columns[0].Editor = picker;

            // Über die Combobox-Auswahl kann auch der Knoteneinfärbemodus gewählt werden
            // wenn der Einfärbemodus nur die Färbung von Balken erlaubt wird keine Daten in die
            // Grids geschrieben. Sind Einträge (Bedingung) im Grid vorhanden, so wird die Aktion ausgeführt,
            // auch wenn die Einfärbung für Balken eigentlich nicht erlaubt ist.
            grid.AllowAddNew = true;
            grid.AllowDelete = true;

            // FetchStyle makes the grid raise FetchCellStyle for column 0 cells, where
            // grid_FetchCellStyle paints the stored colour.
            grid.Splits[0].DisplayColumns[0].FetchStyle = true;
            // Spalte sperren und grau darstellen
            int index = 3;

            // Column 3 is read-only and shown grey.
            grid.Splits[0].DisplayColumns[index].Locked = true;
            grid.Splits[0].DisplayColumns[index].Style.BackColor = Color.LightGray;
            grid.Splits[0].DisplayColumns[index].Width = 70;
            grid.ExtendRightColumn = true;
            return table;
        }

        private bool GetSelection(XmlNode xmlNode, out string modus, out string internername, out SpecifiedParameter specParam)
        {
            bool found = false;
            modus = @"BESTAND";
            if (xmlNode.FirstChild.InnerText.Contains(@"@2"))
                specParam = SpecifiedParameter.Parameter_2;
            else
                specParam = SpecifiedParameter.Parameter_1;

            XmlNode named = xmlNode.SelectSingleNode(@"@InternerName");
            if (named != null)
            {
                found = true;
                internername = named.Value;
            }
            else
            {
                named = xmlNode.SelectSingleNode(@"@DisplayName");
                if (named != null)
                {
                    found = true;
                    internername = named.Value;
                }
                else
                {
                    internername = string.Empty;
                }
            }
            return found;
        }

        private void ReadEinfaerbungenInTable(XmlNode xmlNode, DataTable table, TextBox txtStatistik)
        {
            table.Clear();
            txtStatistik.Clear();
            var bedingung = xmlNode.FirstChild.InnerText;
            // A parameter column is mandatory only if the condition text references it: text
            // containing only "@1" makes column 1 required and leaves column 2 nullable.
            table.Columns[1].AllowDBNull = !bedingung.Contains(@"@1");
            if (table.Columns.Count >= 2)
                table.Columns[2].AllowDBNull = !bedingung.Contains(@"@2");

            // The object type is chosen by comparing references with tableKnoten, so only these
            // two table instances may be passed.
            Objecttype objecttype = table == tableKnoten ? Objecttype.Knoten : Objecttype.Kante;
            string modus, internername;
            SpecifiedParameter specParam;
            // When no name is found, the table stays empty after the Clear above.
            if (GetSelection(xmlNode, out modus, out internername, out specParam))
            {
                // Einlesen in Tabelle
                abfrage.ReadEinfaerbeBedingungen(modus, objecttype, internername, specParam, table);
            }
        }

        /// <summary>
        /// The colour column shows its stored Color as the cell background; empty cells keep the
        /// default style.
        /// </summary>
        private void grid_FetchCellStyle(object sender, FetchCellStyleEventArgs e)
        {
            C1TrueDBGrid grid = sender as C1TrueDBGrid;
            if (e.Col == 0)
            {
                var val = grid.Columns[e.Col].CellValue(e.Row);
                if (val != null && val.ToString().Length > 0)
                    e.CellStyle.BackColor = (Color)val;
            }
        }

        /// <summary>
        /// Repaints the edited colour cell so the new colour appears at once.
        /// </summary>
        private void grid_AfterColUpdate(object sender, ColEventArgs e)
        {
            C1TrueDBGrid grid = sender as C1TrueDBGrid;
            if (e.ColIndex == 0)
            {
                grid.Columns[e.ColIndex].RefreshCell();
            }
        }

        /// <summary>
        /// Normally the error message is shown and marked handled. When Abort has focus, the error
        /// is handled silently with Continue set, so leaving through Abort is not interrupted by a
        /// dialog.
        /// </summary>
        private void grid_Error(object sender, ErrorEventArgs e)
        {
            if (ActiveControl != btnAbort)
            {
                MessageBox.Show(e.Exception.Message);
                e.Handled = true;
            }
            else
            {
                e.Handled = true;
                e.Continue = true;
            }
        }

        /// <summary>
        /// Berechnet die statistische Häufigkeitsverteilung für Kanten mit dem
        /// ausgewählten Einfärbemodus.
        /// Das Ergebnis wird in die Anzeige txtStatistikKanten geschrieben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStatistikKanten_Click(object sender, EventArgs e)
        {
            // Same as the node statistics, using the edge table and text box.
            if (cbKanten.SelectedIndex > 0)
            {
                var xmlNode = (cbKanten.SelectedItem as Animation.EinfaerbenItem).XML;
                EinfaerbenAssistentManager manager = new EinfaerbenAssistentManager(txtStatistikKanten, tableKanten, xmlNode);
                manager.ShowStatistik();
            }
        }

        /// <summary>
        /// Opens the assistant dialog for the selected edge definition on tableKanten; the blank
        /// item is ignored.
        /// </summary>
        private void btnAssistentKanten_Click(object sender, EventArgs e)
        {
            if (cbKanten.SelectedIndex > 0)
            {
                var xmlNode = (cbKanten.SelectedItem as Animation.EinfaerbenItem).XML;
                EinfaerbenAssistentManager manager = new EinfaerbenAssistentManager(txtStatistikKanten, tableKanten, xmlNode);
                manager.ShowDialog(true);
            }
        }

        /// <summary>
        /// Mirrors cbKnoten_SelectedIndexChanged for edges.
        /// </summary>
        private void cbKanten_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbKanten.SelectedIndex > 0)
            {
                var xmlNode = (cbKanten.SelectedItem as Animation.EinfaerbenItem).XML;
                if (xmlNode.SelectSingleNode(@"Statistik") != null)
                    btnAssistentKanten.Enabled = true;
                else
                    btnAssistentKanten.Enabled = false;
                btnStatistikKanten.Enabled = btnAssistentKanten.Enabled;
                ReadEinfaerbungenInTable(xmlNode, tableKanten, txtStatistikKanten);
            }
            else
            {
                btnAssistentKanten.Enabled = false;
                btnStatistikKanten.Enabled = false;
                tableKanten.Clear();
            }
        }

        /// <summary>
        /// Opens the assistant dialog for the selected node definition on tableKnoten.
        /// </summary>
        private void btnAssistentKnoten_Click(object sender, EventArgs e)
        {
            if (cbKnoten.SelectedIndex > 0)
            {
                var xmlNode = (cbKnoten.SelectedItem as Animation.EinfaerbenItem).XML;
                EinfaerbenAssistentManager manager = new EinfaerbenAssistentManager(txtStatistikKnoten, tableKnoten, xmlNode);
                manager.ShowDialog(true);
            }
        }

        /// <summary>
        /// Counterpart of ReadEinfaerbungenInTable: writes the table back under the same modus,
        /// name and parameter that GetSelection derives.
        /// </summary>
        private void UpdateEinfaerbungenFromTable(XmlNode xmlNode, DataTable table)
        {
            Objecttype objecttype = table == tableKnoten ? Objecttype.Knoten : Objecttype.Kante;
            string modus, internername;
            SpecifiedParameter specParam;
            if (GetSelection(xmlNode, out modus, out internername, out specParam))
            {
                // Aktualisieren
                abfrage.UpdateEinfaerbung(modus, objecttype, internername, specParam, table);
            }
        }

        /// <summary>
        /// With the blank item selected, nothing is saved.
        /// </summary>
        private void btnSaveKnoten_Click(object sender, EventArgs e)
        {
            if (cbKnoten.SelectedIndex > 0)
            {
                var xmlNode = (cbKnoten.SelectedItem as Animation.EinfaerbenItem).XML;
                UpdateEinfaerbungenFromTable(xmlNode, tableKnoten);
            }
        }

        /// <summary>
        /// Saves edge conditions only for a real definition, not the blank item.
        /// </summary>
        private void btnSaveKanten_Click(object sender, EventArgs e)
        {
            if (cbKanten.SelectedIndex > 0)
            {
                var xmlNode = (cbKanten.SelectedItem as Animation.EinfaerbenItem).XML;
                UpdateEinfaerbungenFromTable(xmlNode, tableKanten);
            }
        }

        private void FrmAnimation_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without this, ShowInstance would try to activate a form that is already closed.
            instance = null;
        }
    }
}
