/*
 * A Windows Forms user control that builds a fixed input layout and has no logic beyond
 * construction and disposal. The layout holds name, row, column and comment fields, a year-section
 * combo box, and two rows of six duration fields. Each EvdaniaUserControl is given a DataMember
 * string, and sizes, positions and texts come from the class resources.
 */
using System.Drawing;
using System.Windows.Forms;

using Evdania.Business.Framework;
using Evdania.Gui.Forms;

namespace PelraRo
{
    public class UCKostra : System.Windows.Forms.UserControl
    { 
        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private EvdaniaUserControl ucName;
        private EvdaniaUserControl ucZeile;
        private EvdaniaUserControl ucSpalte;
        private EvdaniaUserControl ucKommentar;
        private Label lblKommentar;
        private System.Windows.Forms.Label lblT100a;
        private System.Windows.Forms.Label lblT1a;
        private EvdaniaUserControl ucJahresabschnitt;
        /// <summary>
        /// The T1 fields show "D = 15 min" through "D = 72 h" as DisplayName, while each matching
        /// T100 field shows a single space.
        /// </summary>
        private EvdaniaUserControl ucT1D15min;
        private EvdaniaUserControl ucT1D60min;
        private EvdaniaUserControl ucT1D12std;
        private EvdaniaUserControl ucT1D24std;
        private EvdaniaUserControl ucT1D48std;
        private EvdaniaUserControl ucT1D72std;
        private EvdaniaUserControl ucT100D72std;
        private EvdaniaUserControl ucT100D48std;
        private EvdaniaUserControl ucT100D24std;
        private EvdaniaUserControl ucT100D12std;
        private EvdaniaUserControl ucT100D60min;
        private EvdaniaUserControl ucT100D15min;
        /// <summary>
        /// These GroupBoxes contain no controls, are tinted ActiveCaptionText and skip tab order.
        /// </summary>
        private GroupBox line1;
        private GroupBox line2;

        public UCKostra()
        {            
            // Until this runs, every control field is null.
            InitializeComponent();
        }    

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed components are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCKostra));
            this.lblKommentar = new System.Windows.Forms.Label();
            this.line1 = new System.Windows.Forms.GroupBox();
            this.line2 = new System.Windows.Forms.GroupBox();
            this.lblT100a = new System.Windows.Forms.Label();
            this.lblT1a = new System.Windows.Forms.Label();
            this.ucT100D72std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT100D48std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT100D24std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT100D12std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT100D60min = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT100D15min = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT1D72std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT1D48std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT1D24std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT1D12std = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT1D60min = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucT1D15min = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucJahresabschnitt = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucKommentar = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucSpalte = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucZeile = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucName = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.SuspendLayout();
            // 
            // lblKommentar
            // 
            this.lblKommentar.AccessibleDescription = null;
            this.lblKommentar.AccessibleName = null;
            resources.ApplyResources(this.lblKommentar, "lblKommentar");
            this.lblKommentar.Font = null;
            this.lblKommentar.Name = "lblKommentar";
            this.lblKommentar.Tag = "DoSetEnable";
            // 
            // line1
            // 
            this.line1.AccessibleDescription = null;
            this.line1.AccessibleName = null;
            resources.ApplyResources(this.line1, "line1");
            this.line1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.line1.BackgroundImage = null;
            this.line1.Font = null;
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            this.line1.Tag = "DoSetEnable";
            // 
            // line2
            // 
            this.line2.AccessibleDescription = null;
            this.line2.AccessibleName = null;
            resources.ApplyResources(this.line2, "line2");
            this.line2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.line2.BackgroundImage = null;
            this.line2.Font = null;
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            this.line2.Tag = "DoSetEnable";
            // 
            // lblT100a
            // 
            this.lblT100a.AccessibleDescription = null;
            this.lblT100a.AccessibleName = null;
            resources.ApplyResources(this.lblT100a, "lblT100a");
            this.lblT100a.Font = null;
            this.lblT100a.Name = "lblT100a";
            this.lblT100a.Tag = "DoSetEnable";
            // 
            // lblT1a
            // 
            this.lblT1a.AccessibleDescription = null;
            this.lblT1a.AccessibleName = null;
            resources.ApplyResources(this.lblT1a, "lblT1a");
            this.lblT1a.Font = null;
            this.lblT1a.Name = "lblT1a";
            this.lblT1a.Tag = "DoSetEnable";
            // 
            // ucT100D72std
            // 
            this.ucT100D72std.AccessibleDescription = null;
            this.ucT100D72std.AccessibleName = null;
            resources.ApplyResources(this.ucT100D72std, "ucT100D72std");
            this.ucT100D72std.BackgroundImage = null;
            this.ucT100D72std.DataMember = "T100D72std";
            this.ucT100D72std.DisplayName = " ";
            this.ucT100D72std.FillComboWithChild = false;
            this.ucT100D72std.Font = null;
            this.ucT100D72std.GesamteBreite = false;
            this.ucT100D72std.IndexDataControl = 2;
            this.ucT100D72std.IstDateinameExport = false;
            this.ucT100D72std.IstDateinameImport = false;
            this.ucT100D72std.KeineEinheit = false;
            this.ucT100D72std.Multiline = false;
            this.ucT100D72std.Name = "ucT100D72std";
            this.ucT100D72std.RefCombo_EntityInListCondition = null;
            this.ucT100D72std.ReferenzAlsCombobox = false;
            this.ucT100D72std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT100D48std
            // 
            this.ucT100D48std.AccessibleDescription = null;
            this.ucT100D48std.AccessibleName = null;
            resources.ApplyResources(this.ucT100D48std, "ucT100D48std");
            this.ucT100D48std.BackgroundImage = null;
            this.ucT100D48std.DataMember = "T100D48std";
            this.ucT100D48std.DisplayName = " ";
            this.ucT100D48std.FillComboWithChild = false;
            this.ucT100D48std.Font = null;
            this.ucT100D48std.GesamteBreite = false;
            this.ucT100D48std.IndexDataControl = 2;
            this.ucT100D48std.IstDateinameExport = false;
            this.ucT100D48std.IstDateinameImport = false;
            this.ucT100D48std.KeineEinheit = false;
            this.ucT100D48std.Multiline = false;
            this.ucT100D48std.Name = "ucT100D48std";
            this.ucT100D48std.RefCombo_EntityInListCondition = null;
            this.ucT100D48std.ReferenzAlsCombobox = false;
            this.ucT100D48std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT100D24std
            // 
            this.ucT100D24std.AccessibleDescription = null;
            this.ucT100D24std.AccessibleName = null;
            resources.ApplyResources(this.ucT100D24std, "ucT100D24std");
            this.ucT100D24std.BackgroundImage = null;
            this.ucT100D24std.DataMember = "T100D24std";
            this.ucT100D24std.DisplayName = " ";
            this.ucT100D24std.FillComboWithChild = false;
            this.ucT100D24std.Font = null;
            this.ucT100D24std.GesamteBreite = false;
            this.ucT100D24std.IndexDataControl = 2;
            this.ucT100D24std.IstDateinameExport = false;
            this.ucT100D24std.IstDateinameImport = false;
            this.ucT100D24std.KeineEinheit = false;
            this.ucT100D24std.Multiline = false;
            this.ucT100D24std.Name = "ucT100D24std";
            this.ucT100D24std.RefCombo_EntityInListCondition = null;
            this.ucT100D24std.ReferenzAlsCombobox = false;
            this.ucT100D24std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
			// 
            // ucT100D12std
            // 
            this.ucT100D12std.AccessibleDescription = null;
            this.ucT100D12std.AccessibleName = null;
            resources.ApplyResources(this.ucT100D12std, "ucT100D12std");
            this.ucT100D12std.BackgroundImage = null;
            this.ucT100D12std.DataMember = "T100D12std";
            this.ucT100D12std.DisplayName = " ";
            this.ucT100D12std.FillComboWithChild = false;
            this.ucT100D12std.Font = null;
            this.ucT100D12std.GesamteBreite = false;
            this.ucT100D12std.IndexDataControl = 2;
            this.ucT100D12std.IstDateinameExport = false;
            this.ucT100D12std.IstDateinameImport = false;
            this.ucT100D12std.KeineEinheit = false;
            this.ucT100D12std.Multiline = false;
            this.ucT100D12std.Name = "ucT100D12std";
            this.ucT100D12std.RefCombo_EntityInListCondition = null;
            this.ucT100D12std.ReferenzAlsCombobox = false;
            this.ucT100D12std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT100D60min
            // 
            this.ucT100D60min.AccessibleDescription = null;
            this.ucT100D60min.AccessibleName = null;
            resources.ApplyResources(this.ucT100D60min, "ucT100D60min");
            this.ucT100D60min.BackgroundImage = null;
            this.ucT100D60min.DataMember = "T100D60min";
            this.ucT100D60min.DisplayName = " ";
            this.ucT100D60min.FillComboWithChild = false;
            this.ucT100D60min.Font = null;
            this.ucT100D60min.GesamteBreite = false;
            this.ucT100D60min.IndexDataControl = 2;
            this.ucT100D60min.IstDateinameExport = false;
            this.ucT100D60min.IstDateinameImport = false;
            this.ucT100D60min.KeineEinheit = false;
            this.ucT100D60min.Multiline = false;
            this.ucT100D60min.Name = "ucT100D60min";
            this.ucT100D60min.RefCombo_EntityInListCondition = null;
            this.ucT100D60min.ReferenzAlsCombobox = false;
            this.ucT100D60min.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT100D15min
            // 
            this.ucT100D15min.AccessibleDescription = null;
            this.ucT100D15min.AccessibleName = null;
            resources.ApplyResources(this.ucT100D15min, "ucT100D15min");
            this.ucT100D15min.BackgroundImage = null;
            this.ucT100D15min.DataMember = "T100D15min";
            this.ucT100D15min.DisplayName = " ";
            this.ucT100D15min.FillComboWithChild = false;
            this.ucT100D15min.Font = null;
            this.ucT100D15min.GesamteBreite = false;
            this.ucT100D15min.IndexDataControl = 2;
            this.ucT100D15min.IstDateinameExport = false;
            this.ucT100D15min.IstDateinameImport = false;
            this.ucT100D15min.KeineEinheit = false;
            this.ucT100D15min.Multiline = false;
            this.ucT100D15min.Name = "ucT100D15min";
            this.ucT100D15min.RefCombo_EntityInListCondition = null;
            this.ucT100D15min.ReferenzAlsCombobox = false;
            this.ucT100D15min.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT1D72std
            // 
            this.ucT1D72std.AccessibleDescription = null;
            this.ucT1D72std.AccessibleName = null;
            resources.ApplyResources(this.ucT1D72std, "ucT1D72std");
            this.ucT1D72std.BackgroundImage = null;
            this.ucT1D72std.DataMember = "T1D72std";
            this.ucT1D72std.DisplayName = "D = 72 h";
            this.ucT1D72std.FillComboWithChild = false;
            this.ucT1D72std.Font = null;
            this.ucT1D72std.GesamteBreite = false;
            this.ucT1D72std.IndexDataControl = 2;
            this.ucT1D72std.IstDateinameExport = false;
            this.ucT1D72std.IstDateinameImport = false;
            this.ucT1D72std.KeineEinheit = false;
            this.ucT1D72std.Multiline = false;
            this.ucT1D72std.Name = "ucT1D72std";
            this.ucT1D72std.RefCombo_EntityInListCondition = null;
            this.ucT1D72std.ReferenzAlsCombobox = false;
            this.ucT1D72std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT1D48std
            // 
            this.ucT1D48std.AccessibleDescription = null;
            this.ucT1D48std.AccessibleName = null;
            resources.ApplyResources(this.ucT1D48std, "ucT1D48std");
            this.ucT1D48std.BackgroundImage = null;
            this.ucT1D48std.DataMember = "T1D48std";
            this.ucT1D48std.DisplayName = "D = 48 h";
            this.ucT1D48std.FillComboWithChild = false;
            this.ucT1D48std.Font = null;
            this.ucT1D48std.GesamteBreite = false;
            this.ucT1D48std.IndexDataControl = 2;
            this.ucT1D48std.IstDateinameExport = false;
            this.ucT1D48std.IstDateinameImport = false;
            this.ucT1D48std.KeineEinheit = false;
            this.ucT1D48std.Multiline = false;
            this.ucT1D48std.Name = "ucT1D48std";
            this.ucT1D48std.RefCombo_EntityInListCondition = null;
            this.ucT1D48std.ReferenzAlsCombobox = false;
            this.ucT1D48std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT1D24std
            // 
            this.ucT1D24std.AccessibleDescription = null;
            this.ucT1D24std.AccessibleName = null;
            resources.ApplyResources(this.ucT1D24std, "ucT1D24std");
            this.ucT1D24std.BackgroundImage = null;
            this.ucT1D24std.DataMember = "T1D24std";
            this.ucT1D24std.DisplayName = "D = 24 h";
            this.ucT1D24std.FillComboWithChild = false;
            this.ucT1D24std.Font = null;
            this.ucT1D24std.GesamteBreite = false;
            this.ucT1D24std.IndexDataControl = 2;
            this.ucT1D24std.IstDateinameExport = false;
            this.ucT1D24std.IstDateinameImport = false;
            this.ucT1D24std.KeineEinheit = false;
            this.ucT1D24std.Multiline = false;
            this.ucT1D24std.Name = "ucT1D24std";
            this.ucT1D24std.RefCombo_EntityInListCondition = null;
            this.ucT1D24std.ReferenzAlsCombobox = false;
            this.ucT1D24std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT1D12std
            // 
            this.ucT1D12std.AccessibleDescription = null;
            this.ucT1D12std.AccessibleName = null;
            resources.ApplyResources(this.ucT1D12std, "ucT1D12std");
            this.ucT1D12std.BackgroundImage = null;
            this.ucT1D12std.DataMember = "T1D12std";
            this.ucT1D12std.DisplayName = "D = 12 h";
            this.ucT1D12std.FillComboWithChild = false;
            this.ucT1D12std.Font = null;
            this.ucT1D12std.GesamteBreite = false;
            this.ucT1D12std.IndexDataControl = 2;
            this.ucT1D12std.IstDateinameExport = false;
            this.ucT1D12std.IstDateinameImport = false;
            this.ucT1D12std.KeineEinheit = false;
            this.ucT1D12std.Multiline = false;
            this.ucT1D12std.Name = "ucT1D12std";
            this.ucT1D12std.RefCombo_EntityInListCondition = null;
            this.ucT1D12std.ReferenzAlsCombobox = false;
            this.ucT1D12std.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT1D60min
            // 
            this.ucT1D60min.AccessibleDescription = null;
            this.ucT1D60min.AccessibleName = null;
            resources.ApplyResources(this.ucT1D60min, "ucT1D60min");
            this.ucT1D60min.BackgroundImage = null;
            this.ucT1D60min.DataMember = "T1D60min";
            this.ucT1D60min.DisplayName = "D = 60 min";
            this.ucT1D60min.FillComboWithChild = false;
            this.ucT1D60min.Font = null;
            this.ucT1D60min.GesamteBreite = false;
            this.ucT1D60min.IndexDataControl = 2;
            this.ucT1D60min.IstDateinameExport = false;
            this.ucT1D60min.IstDateinameImport = false;
            this.ucT1D60min.KeineEinheit = false;
            this.ucT1D60min.Multiline = false;
            this.ucT1D60min.Name = "ucT1D60min";
            this.ucT1D60min.RefCombo_EntityInListCondition = null;
            this.ucT1D60min.ReferenzAlsCombobox = false;
            this.ucT1D60min.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucT1D15min
            // 
            this.ucT1D15min.AccessibleDescription = null;
            this.ucT1D15min.AccessibleName = null;
            resources.ApplyResources(this.ucT1D15min, "ucT1D15min");
            this.ucT1D15min.BackgroundImage = null;
            this.ucT1D15min.DataMember = "T1D15min";
            this.ucT1D15min.DisplayName = "D = 15 min";
            this.ucT1D15min.FillComboWithChild = false;
            this.ucT1D15min.Font = null;
            this.ucT1D15min.GesamteBreite = false;
            this.ucT1D15min.IndexDataControl = 2;
            this.ucT1D15min.IstDateinameExport = false;
            this.ucT1D15min.IstDateinameImport = false;
            this.ucT1D15min.KeineEinheit = false;
            this.ucT1D15min.Multiline = false;
            this.ucT1D15min.Name = "ucT1D15min";
            this.ucT1D15min.RefCombo_EntityInListCondition = null;
            this.ucT1D15min.ReferenzAlsCombobox = false;
            this.ucT1D15min.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucJahresabschnitt
            // 
            this.ucJahresabschnitt.AccessibleDescription = null;
            this.ucJahresabschnitt.AccessibleName = null;
            resources.ApplyResources(this.ucJahresabschnitt, "ucJahresabschnitt");
            this.ucJahresabschnitt.BackgroundImage = null;
            this.ucJahresabschnitt.ControlPosition = 85;
            this.ucJahresabschnitt.DataMember = "Jahresabschnitt";
            this.ucJahresabschnitt.DisplayName = null;
            this.ucJahresabschnitt.FillComboWithChild = false;
            this.ucJahresabschnitt.Font = null;
            this.ucJahresabschnitt.GesamteBreite = false;
            this.ucJahresabschnitt.IndexDataControl = 1;
            this.ucJahresabschnitt.IstDateinameExport = false;
            this.ucJahresabschnitt.IstDateinameImport = false;
            this.ucJahresabschnitt.KeineEinheit = false;
            this.ucJahresabschnitt.Multiline = false;
            this.ucJahresabschnitt.Name = "ucJahresabschnitt";
            this.ucJahresabschnitt.RefCombo_EntityInListCondition = null;
            this.ucJahresabschnitt.ReferenzAlsCombobox = true;
            this.ucJahresabschnitt.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucKommentar
            // 
            this.ucKommentar.AccessibleDescription = null;
            this.ucKommentar.AccessibleName = null;
            resources.ApplyResources(this.ucKommentar, "ucKommentar");
            this.ucKommentar.BackgroundImage = null;
            this.ucKommentar.DataMember = "Kommentar";
            this.ucKommentar.DisplayName = null;
            this.ucKommentar.FillComboWithChild = false;
            this.ucKommentar.Font = null;
            this.ucKommentar.GesamteBreite = true;
            this.ucKommentar.IndexDataControl = 2;
            this.ucKommentar.IstDateinameExport = false;
            this.ucKommentar.IstDateinameImport = false;
            this.ucKommentar.KeineEinheit = true;
            this.ucKommentar.Multiline = true;
            this.ucKommentar.Name = "ucKommentar";
            this.ucKommentar.RefCombo_EntityInListCondition = null;
            this.ucKommentar.ReferenzAlsCombobox = false;
            this.ucKommentar.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucSpalte
            // 
            this.ucSpalte.AccessibleDescription = null;
            this.ucSpalte.AccessibleName = null;
            resources.ApplyResources(this.ucSpalte, "ucSpalte");
            this.ucSpalte.BackgroundImage = null;
            this.ucSpalte.DataMember = "Spalte";
            this.ucSpalte.DisplayName = null;
            this.ucSpalte.FillComboWithChild = false;
            this.ucSpalte.Font = null;
            this.ucSpalte.GesamteBreite = false;
            this.ucSpalte.IndexDataControl = 2;
            this.ucSpalte.IstDateinameExport = false;
            this.ucSpalte.IstDateinameImport = false;
            this.ucSpalte.KeineEinheit = false;
            this.ucSpalte.Multiline = false;
            this.ucSpalte.Name = "ucSpalte";
            this.ucSpalte.RefCombo_EntityInListCondition = null;
            this.ucSpalte.ReferenzAlsCombobox = false;
            this.ucSpalte.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucZeile
            // 
            this.ucZeile.AccessibleDescription = null;
            this.ucZeile.AccessibleName = null;
            resources.ApplyResources(this.ucZeile, "ucZeile");
            this.ucZeile.BackgroundImage = null;
            this.ucZeile.DataMember = "Zeile";
            this.ucZeile.DisplayName = null;
            this.ucZeile.FillComboWithChild = false;
            this.ucZeile.Font = null;
            this.ucZeile.GesamteBreite = false;
            this.ucZeile.IndexDataControl = 2;
            this.ucZeile.IstDateinameExport = false;
            this.ucZeile.IstDateinameImport = false;
            this.ucZeile.KeineEinheit = false;
            this.ucZeile.Multiline = false;
            this.ucZeile.Name = "ucZeile";
            this.ucZeile.RefCombo_EntityInListCondition = null;
            this.ucZeile.ReferenzAlsCombobox = false;
            this.ucZeile.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // ucName
            // 
            this.ucName.AccessibleDescription = null;
            this.ucName.AccessibleName = null;
            resources.ApplyResources(this.ucName, "ucName");
            this.ucName.BackgroundImage = null;
            this.ucName.DataMember = "Name";
            this.ucName.DisplayName = null;
            this.ucName.FillComboWithChild = false;
            this.ucName.Font = null;
            this.ucName.GesamteBreite = false;
            this.ucName.IndexDataControl = 2;
            this.ucName.IstDateinameExport = false;
            this.ucName.IstDateinameImport = false;
            this.ucName.KeineEinheit = false;
            this.ucName.Multiline = false;
            this.ucName.Name = "ucName";
            this.ucName.RefCombo_EntityInListCondition = null;
            this.ucName.ReferenzAlsCombobox = false;
            this.ucName.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            // 
            // UCKostra
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.line2);
            this.Controls.Add(this.ucT1D72std);
            this.Controls.Add(this.ucT1D48std);
            this.Controls.Add(this.ucT1D24std);
            this.Controls.Add(this.ucT1D12std);
            this.Controls.Add(this.ucT1D60min);
            this.Controls.Add(this.ucT1D15min);
            this.Controls.Add(this.lblT1a);
            this.Controls.Add(this.lblT100a);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.ucT100D72std);
            this.Controls.Add(this.ucT100D48std);
            this.Controls.Add(this.ucT100D24std);
            this.Controls.Add(this.ucT100D12std);
            this.Controls.Add(this.ucT100D60min);
            this.Controls.Add(this.ucT100D15min);
            this.Controls.Add(this.ucJahresabschnitt);
            this.Controls.Add(this.lblKommentar);
            this.Controls.Add(this.ucKommentar);
            this.Controls.Add(this.ucSpalte);
            this.Controls.Add(this.ucZeile);
            this.Controls.Add(this.ucName);
            this.Font = null;
            this.Name = "UCKostra";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
