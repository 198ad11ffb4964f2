/*
 * Edits a Projekteinstellung in a fixed-size dialog built in code. FrmProjEinstellungen_Load
 * copies the settings into the fields, and Go copies them back and saves them to the chosen file.
 * aktuellesProdukt picks which product's report settings set the radio buttons. On save, the radio
 * choice is written to every product that has report settings. netzansicht is taken once at
 * construction and is used only by IsLaengsschnittValid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evdania.Gui.Controls;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Dialog of the project settings file: name, description, comment, the zero-coordinate option
    /// and which curves the report uses. Go writes the settings to the file; the loading dialog
    /// derived from it applies a file instead.
    /// </summary>
    public partial class FrmProjekteinstellungen : Form
    {
        /// <summary>
        /// Starts as a new empty object, so a dialog nobody fills in saves empty settings.
        /// </summary>
        protected Projekteinstellung projekteinstellung = new Projekteinstellung();
        /// <summary>
        /// The empty default only matches product entries whose Produkt is empty as well.
        /// </summary>
        protected string aktuellesProdukt = string.Empty;
        protected NetzansichtView netzansicht;

        protected TextBox tbDateiname;
        protected TextBox tbProjBezeichnung;
        protected TextBox tbKommentar;
        protected Button btnSelect;
        protected CheckBox cbIgnoreKoordinate0;
        protected RadioButton rbtnVordefinierteGLs;
        protected RadioButton rbtnNachtraeglDefinierteGLs;
        protected Button btnGo;
        protected Button btnCancel;
        protected Button btnHelp;

        public FrmProjekteinstellungen()
        {
            // Taken once here; without a viewer manager it stays null and IsLaengsschnittValid
            // always returns false.
            netzansicht = ViewerManager.Manager?.Netzansicht;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 290);
            // Running top position of the next row, advanced by AddRow and by the explicit steps
            // below.
            int y = 12;
            tbDateiname = AddRow("Datei:", ref y);
            tbDateiname.Width = 280;
            // The select button sits 4 pixels to the right of the narrowed file box, on the same
            // row.
            btnSelect = new Button { Text = "...", Location = new Point(tbDateiname.Right + 4, tbDateiname.Top - 1), Size = new Size(30, 22) };
            btnSelect.Click += btnSelect_Click;
            Controls.Add(btnSelect);
            tbProjBezeichnung = AddRow("Bezeichnung:", ref y);
            tbKommentar = AddRow("Kommentar:", ref y);
            tbKommentar.Multiline = true;
            tbKommentar.Height = 60;
            // AddRow only advanced 28 pixels for the comment box, which is 60 high, so 40 more
            // make room before the check box.
            y += 40;
            cbIgnoreKoordinate0 = new CheckBox { Text = "Elemente mit Koordinate 0 ignorieren", Location = new Point(12, y), AutoSize = true };
            Controls.Add(cbIgnoreKoordinate0);
            y += 26;
            rbtnVordefinierteGLs = new RadioButton { Text = "Vordefinierte Ganglinien im Bericht", Location = new Point(12, y), AutoSize = true, Checked = true };
            rbtnNachtraeglDefinierteGLs = new RadioButton { Text = "Nachträglich definierte Ganglinien im Bericht", Location = new Point(12, y + 22), AutoSize = true };
            Controls.Add(rbtnVordefinierteGLs);
            Controls.Add(rbtnNachtraeglDefinierteGLs);
            y += 56;
            btnGo = new Button { Text = "Speichern", Location = new Point(12, y), Size = new Size(100, 25) };
            // Cancel closes through its DialogResult; Go sets DialogResult itself only after
            // saving.
            btnCancel = new Button { Text = "Abbrechen", Location = new Point(120, y), Size = new Size(100, 25), DialogResult = DialogResult.Cancel };
            btnHelp = new Button { Text = "Hilfe", Location = new Point(348, y), Size = new Size(100, 25) };
            // Go and Help are wired through lambdas so that overrides of the virtual handlers in
            // derived classes are the ones called.
            btnGo.Click += (s, e) => btnGo_Click(s, e);
            btnHelp.Click += (s, e) => btnHelp_Click(s, e);
            Controls.AddRange(new Control[] { btnGo, btnCancel, btnHelp });
            AcceptButton = btnGo;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Adds a caption label and a text box on the row at y, with the label 3 pixels lower to
        /// line up with the box text, and moves y down 28 pixels.
        /// </summary>
        private TextBox AddRow(string caption, ref int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, y + 3), AutoSize = true });
            var tb = new TextBox { Location = new Point(110, y), Width = 330 };
            Controls.Add(tb);
            y += 28;
            return tb;
        }

        /// <summary>Shows the settings in the fields.</summary>
        protected void FrmProjEinstellungen_Load(object sender, EventArgs e)
        {
            // Without settings the fields keep their defaults.
            if (projekteinstellung == null)
            {
                return;
            }
            tbProjBezeichnung.Text = projekteinstellung.Bezeichnung;
            tbKommentar.Text = projekteinstellung.Kommentar;
            cbIgnoreKoordinate0.Checked = projekteinstellung.IgnoreKoordinate0;
            // Find returns null when no entry matches the current product; the predefined-curves
            // option is then checked.
            ProjekteinstellungProduktbezogeneEinstellungen produkt = projekteinstellung.ProduktbezogeneEinstellungen.Find(p => p.Produkt == aktuellesProdukt);
            bool nachtraeglich = produkt?.Berichtseinstellungen != null && produkt.Berichtseinstellungen.mitNachtraeglichDefiniertenGLs;
            rbtnNachtraeglDefinierteGLs.Checked = nachtraeglich;
            rbtnVordefinierteGLs.Checked = !nachtraeglich;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The current file name is offered as the default in the save dialog.
            using (var dlg = new SaveFileDialog { Filter = Properties.Resources.SaveProjFileFilter, Title = Properties.Resources.SaveProjFileTitle, FileName = tbDateiname.Text })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    tbDateiname.Text = dlg.FileName;
                }
            }
        }

        /// <summary>Writes the settings, with the texts and options of the dialog, to the chosen file.</summary>
        protected virtual void btnGo_Click(object sender, EventArgs e)
        {
            // Without a file name the select dialog opens first. If that is cancelled, nothing is
            // saved and the dialog stays open.
            if (string.IsNullOrEmpty(tbDateiname.Text))
            {
                btnSelect_Click(sender, e);
                if (string.IsNullOrEmpty(tbDateiname.Text))
                {
                    return;
                }
            }
            projekteinstellung.Bezeichnung = tbProjBezeichnung.Text;
            projekteinstellung.Kommentar = tbKommentar.Text;
            projekteinstellung.IgnoreKoordinate0 = cbIgnoreKoordinate0.Checked;
            // The single radio choice is written to every product that has report settings, not
            // only to the current product.
            foreach (ProjekteinstellungProduktbezogeneEinstellungen produkt in projekteinstellung.ProduktbezogeneEinstellungen)
            {
                if (produkt.Berichtseinstellungen != null)
                {
                    produkt.Berichtseinstellungen.mitNachtraeglichDefiniertenGLs = rbtnNachtraeglDefinierteGLs.Checked;
                }
            }
            projekteinstellung.SaveToFile(tbDateiname.Text);
            // DialogResult is set only after SaveToFile returns, so the dialog does not close with
            // OK if saving throws.
            DialogResult = DialogResult.OK;
        }

        protected virtual void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HEViewer.ProjEinstellLaden);
        }

        /// <summary>True when every node and link of the section is in the network shown.</summary>
        protected bool IsLaengsschnittValid(List<string> knotenliste, List<string> kantenliste)
        {
            // Without a network view no section can be checked, so it is treated as invalid.
            if (netzansicht == null)
            {
                return false;
            }
            // Nodes are checked before links, and the first one missing ends the check; empty
            // lists give true.
            foreach (string knoten in knotenliste)
            {
                if (DiagramNode.FindNode(knoten, netzansicht.Document) == null) return false;
            }
            foreach (string kante in kantenliste)
            {
                if (DiagramLink.FindLink(kante, netzansicht.Document) == null) return false;
            }
            return true;
        }
    }
}
