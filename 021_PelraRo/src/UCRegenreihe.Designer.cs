namespace PelraRo
{
    partial class UCRegenreihe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCRegenreihe));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridRegen = new System.Windows.Forms.DataGridView();
            this.cmdImport = new System.Windows.Forms.Button();
            this.cmdSetIntervallbreite = new System.Windows.Forms.Button();
            this.cmdAnfuegen = new System.Windows.Forms.Button();
            this.cmdSavePichture = new System.Windows.Forms.Button();
            this.lblIntervall = new System.Windows.Forms.Label();
            this.lblIntervallBeschr = new System.Windows.Forms.Label();
            this.lblZeitpunktBeschr = new System.Windows.Forms.Label();
            this.lblDatum = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.label7 = new System.Windows.Forms.Label();
            this.chrtRegendaten = new C1.Win.C1Chart.C1Chart();
            this.chkFiltern = new System.Windows.Forms.CheckBox();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdEinfuegen = new System.Windows.Forms.Button();
            this.dateditFilterBegin = new C1.Win.C1Input.C1DateEdit();
            this.cmdSet = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdMinus = new System.Windows.Forms.Button();
            this.cmdPlus = new System.Windows.Forms.Button();
            this.lblKommentar = new System.Windows.Forms.Label();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chkFixSkalierung = new System.Windows.Forms.CheckBox();
            this.chkFilteranpassen = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ucKommentar = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucModellregen = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucIntervallbreite = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucRegenende = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucRegenbeginn = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucRegenschreiber = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.ucStation = new Evdania.Gui.Forms.EvdaniaUserControl();
            this.txtName = new Evdania.Gui.Forms.EvdaniaUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridRegen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrtRegendaten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateditFilterBegin)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridRegen
            // 
            resources.ApplyResources(this.gridRegen, "gridRegen");
            this.gridRegen.AllowUserToAddRows = false;
            this.gridRegen.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.NullValue = "A";
            this.gridRegen.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.NullValue = "null";
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRegen.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridRegen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = "null";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridRegen.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridRegen.Name = "gridRegen";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRegen.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridRegen.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.toolTip1.SetToolTip(this.gridRegen, resources.GetString("gridRegen.ToolTip"));
            this.gridRegen.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRegen_CellEndEdit);
            this.gridRegen.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridRegen_CellFormatting);
            this.gridRegen.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridRegen_DataError);
            this.gridRegen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridRegen_MouseUp);
            // 
            // cmdImport
            // 
            resources.ApplyResources(this.cmdImport, "cmdImport");
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.cmdImport, resources.GetString("cmdImport.ToolTip"));
            this.cmdImport.UseVisualStyleBackColor = true;
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // cmdSetIntervallbreite
            // 
            resources.ApplyResources(this.cmdSetIntervallbreite, "cmdSetIntervallbreite");
            this.cmdSetIntervallbreite.Name = "cmdSetIntervallbreite";
            this.cmdSetIntervallbreite.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.cmdSetIntervallbreite, resources.GetString("cmdSetIntervallbreite.ToolTip"));
            this.cmdSetIntervallbreite.UseVisualStyleBackColor = true;
            this.cmdSetIntervallbreite.Click += new System.EventHandler(this.cmdSetIntervallbreite_Click);
            // 
            // cmdAnfuegen
            // 
            resources.ApplyResources(this.cmdAnfuegen, "cmdAnfuegen");
            this.cmdAnfuegen.Name = "cmdAnfuegen";
            this.toolTip1.SetToolTip(this.cmdAnfuegen, resources.GetString("cmdAnfuegen.ToolTip"));
            this.cmdAnfuegen.UseVisualStyleBackColor = true;
            this.cmdAnfuegen.Click += new System.EventHandler(this.cmdAnfuegen_Click);
            // 
            // cmdSavePichture
            // 
            resources.ApplyResources(this.cmdSavePichture, "cmdSavePichture");
            this.cmdSavePichture.Name = "cmdSavePichture";
            this.cmdSavePichture.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.cmdSavePichture, resources.GetString("cmdSavePichture.ToolTip"));
            this.cmdSavePichture.UseVisualStyleBackColor = true;
            this.cmdSavePichture.Click += new System.EventHandler(this.cmdSavePicture_Click);
            // 
            // lblIntervall
            // 
            resources.ApplyResources(this.lblIntervall, "lblIntervall");
            this.lblIntervall.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblIntervall.Name = "lblIntervall";
            this.lblIntervall.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.lblIntervall, resources.GetString("lblIntervall.ToolTip"));
            // 
            // lblIntervallBeschr
            // 
            resources.ApplyResources(this.lblIntervallBeschr, "lblIntervallBeschr");
            this.lblIntervallBeschr.Name = "lblIntervallBeschr";
            this.lblIntervallBeschr.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.lblIntervallBeschr, resources.GetString("lblIntervallBeschr.ToolTip"));
            // 
            // lblZeitpunktBeschr
            // 
            resources.ApplyResources(this.lblZeitpunktBeschr, "lblZeitpunktBeschr");
            this.lblZeitpunktBeschr.Name = "lblZeitpunktBeschr";
            this.lblZeitpunktBeschr.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.lblZeitpunktBeschr, resources.GetString("lblZeitpunktBeschr.ToolTip"));
            // 
            // lblDatum
            // 
            resources.ApplyResources(this.lblDatum, "lblDatum");
            this.lblDatum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Tag = "DoSetEnable";
            this.toolTip1.SetToolTip(this.lblDatum, resources.GetString("lblDatum.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Maximum = 4;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.toolTip1.SetToolTip(this.trackBar1, resources.GetString("trackBar1.ToolTip"));
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // chrtRegendaten
            // 
            resources.ApplyResources(this.chrtRegendaten, "chrtRegendaten");
            this.chrtRegendaten.Name = "chrtRegendaten";
            this.chrtRegendaten.PropBag = resources.GetString("chrtRegendaten.PropBag");
            this.toolTip1.SetToolTip(this.chrtRegendaten, resources.GetString("chrtRegendaten.ToolTip"));
            this.chrtRegendaten.DoubleClick += new System.EventHandler(this.chrtRegendaten_click);
            this.chrtRegendaten.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chrtRegendaten_MouseMove);
            // 
            // chkFiltern
            // 
            resources.ApplyResources(this.chkFiltern, "chkFiltern");
            this.chkFiltern.Name = "chkFiltern";
            this.toolTip1.SetToolTip(this.chkFiltern, resources.GetString("chkFiltern.ToolTip"));
            this.chkFiltern.UseVisualStyleBackColor = true;
            this.chkFiltern.CheckedChanged += new System.EventHandler(this.chkFiltern_CheckedChanged);
            // 
            // cmdDelete
            // 
            resources.ApplyResources(this.cmdDelete, "cmdDelete");
            this.cmdDelete.Name = "cmdDelete";
            this.toolTip1.SetToolTip(this.cmdDelete, resources.GetString("cmdDelete.ToolTip"));
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdEinfuegen
            // 
            resources.ApplyResources(this.cmdEinfuegen, "cmdEinfuegen");
            this.cmdEinfuegen.Name = "cmdEinfuegen";
            this.toolTip1.SetToolTip(this.cmdEinfuegen, resources.GetString("cmdEinfuegen.ToolTip"));
            this.cmdEinfuegen.UseVisualStyleBackColor = true;
            this.cmdEinfuegen.Click += new System.EventHandler(this.cmdEinfuegen_Click);
            // 
            // dateditFilterBegin
            // 
            resources.ApplyResources(this.dateditFilterBegin, "dateditFilterBegin");
            this.dateditFilterBegin.Calendar.AccessibleDescription = resources.GetString("dateditFilterBegin.Calendar.AccessibleDescription");
            this.dateditFilterBegin.Calendar.AccessibleName = resources.GetString("dateditFilterBegin.Calendar.AccessibleName");
            this.dateditFilterBegin.Calendar.AutoScroll = ((bool)(resources.GetObject("dateditFilterBegin.Calendar.AutoScroll")));
            this.dateditFilterBegin.Calendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dateditFilterBegin.Calendar.BackgroundImage")));
            this.dateditFilterBegin.Calendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("dateditFilterBegin.Calendar.BackgroundImageLayout")));
            this.dateditFilterBegin.Calendar.ClearText = "&Löschen";
            this.dateditFilterBegin.Calendar.DayNameLength = 1;
            this.dateditFilterBegin.Calendar.FirstDayOfWeek = ((System.Windows.Forms.Day)(resources.GetObject("dateditFilterBegin.Calendar.FirstDayOfWeek")));
            this.dateditFilterBegin.Calendar.Font = ((System.Drawing.Font)(resources.GetObject("dateditFilterBegin.Calendar.Font")));
            this.dateditFilterBegin.Calendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dateditFilterBegin.Calendar.ImeMode")));
            this.dateditFilterBegin.Calendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dateditFilterBegin.Calendar.RightToLeft")));
            this.dateditFilterBegin.Calendar.RightToLeftLayout = ((bool)(resources.GetObject("dateditFilterBegin.Calendar.RightToLeftLayout")));
            this.dateditFilterBegin.Calendar.ShowWeekNumbers = ((bool)(resources.GetObject("dateditFilterBegin.Calendar.ShowWeekNumbers")));
            this.dateditFilterBegin.Calendar.TodayText = "&Heute";
            this.dateditFilterBegin.DisplayFormat.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(resources.GetObject("dateditFilterBegin.DisplayFormat.FormatType")));
            this.dateditFilterBegin.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("dateditFilterBegin.DisplayFormat.Inherit")));
            this.dateditFilterBegin.EditFormat.CustomFormat = resources.GetString("dateditFilterBegin.EditFormat.CustomFormat");
            this.dateditFilterBegin.EditFormat.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(resources.GetObject("dateditFilterBegin.EditFormat.FormatType")));
            this.dateditFilterBegin.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("dateditFilterBegin.EditFormat.Inherit")));
            this.dateditFilterBegin.ErrorInfo.BeepOnError = ((bool)(resources.GetObject("dateditFilterBegin.ErrorInfo.BeepOnError")));
            this.dateditFilterBegin.ErrorInfo.ErrorMessage = resources.GetString("dateditFilterBegin.ErrorInfo.ErrorMessage");
            this.dateditFilterBegin.ErrorInfo.ErrorMessageCaption = resources.GetString("dateditFilterBegin.ErrorInfo.ErrorMessageCaption");
            this.dateditFilterBegin.ErrorInfo.ShowErrorMessage = ((bool)(resources.GetObject("dateditFilterBegin.ErrorInfo.ShowErrorMessage")));
            this.dateditFilterBegin.MaskInfo.AutoTabWhenFilled = ((bool)(resources.GetObject("dateditFilterBegin.MaskInfo.AutoTabWhenFilled")));
            this.dateditFilterBegin.MaskInfo.CopyWithLiterals = ((bool)(resources.GetObject("dateditFilterBegin.MaskInfo.CopyWithLiterals")));
            this.dateditFilterBegin.MaskInfo.Inherit = ((C1.Win.C1Input.MaskInfoInheritFlags)(resources.GetObject("dateditFilterBegin.MaskInfo.Inherit")));
            this.dateditFilterBegin.MaskInfo.PromptChar = ((char)(resources.GetObject("dateditFilterBegin.MaskInfo.PromptChar")));
            this.dateditFilterBegin.MaskInfo.ShowLiterals = ((C1.Win.C1Input.ShowLiteralsEnum)(resources.GetObject("dateditFilterBegin.MaskInfo.ShowLiterals")));
            this.dateditFilterBegin.MaskInfo.StoredEmptyChar = ((char)(resources.GetObject("dateditFilterBegin.MaskInfo.StoredEmptyChar")));
            this.dateditFilterBegin.Name = "dateditFilterBegin";
            this.dateditFilterBegin.ParseInfo.DateTimeStyle = ((C1.Win.C1Input.DateTimeStyleFlags)(resources.GetObject("dateditFilterBegin.ParseInfo.DateTimeStyle")));
            this.dateditFilterBegin.ParseInfo.Inherit = ((C1.Win.C1Input.ParseInfoInheritFlags)(resources.GetObject("dateditFilterBegin.ParseInfo.Inherit")));
            this.dateditFilterBegin.PostValidation.Inherit = ((C1.Win.C1Input.PostValidationInheritFlags)(resources.GetObject("dateditFilterBegin.PostValidation.Inherit")));
            this.dateditFilterBegin.PostValidation.Validation = ((C1.Win.C1Input.PostValidationTypeEnum)(resources.GetObject("dateditFilterBegin.PostValidation.Validation")));
            this.dateditFilterBegin.PreValidation.Inherit = ((C1.Win.C1Input.PreValidationInheritFlags)(resources.GetObject("dateditFilterBegin.PreValidation.Inherit")));
            this.dateditFilterBegin.PreValidation.ItemSeparator = resources.GetString("dateditFilterBegin.PreValidation.ItemSeparator");
            this.dateditFilterBegin.PreValidation.PatternString = resources.GetString("dateditFilterBegin.PreValidation.PatternString");
            this.dateditFilterBegin.PreValidation.RegexOptions = ((C1.Win.C1Input.RegexOptionFlags)(resources.GetObject("dateditFilterBegin.PreValidation.RegexOptions")));
            this.dateditFilterBegin.PreValidation.Validation = ((C1.Win.C1Input.PreValidationTypeEnum)(resources.GetObject("dateditFilterBegin.PreValidation.Validation")));
            this.toolTip1.SetToolTip(this.dateditFilterBegin, resources.GetString("dateditFilterBegin.ToolTip"));
            // 
            // cmdSet
            // 
            resources.ApplyResources(this.cmdSet, "cmdSet");
            this.cmdSet.Name = "cmdSet";
            this.toolTip1.SetToolTip(this.cmdSet, resources.GetString("cmdSet.ToolTip"));
            this.cmdSet.UseVisualStyleBackColor = true;
            this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cmdMinus);
            this.groupBox1.Controls.Add(this.cmdPlus);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // cmdMinus
            // 
            resources.ApplyResources(this.cmdMinus, "cmdMinus");
            this.cmdMinus.Name = "cmdMinus";
            this.toolTip1.SetToolTip(this.cmdMinus, resources.GetString("cmdMinus.ToolTip"));
            this.cmdMinus.UseVisualStyleBackColor = true;
            this.cmdMinus.Click += new System.EventHandler(this.cmdMinus_Click);
            // 
            // cmdPlus
            // 
            resources.ApplyResources(this.cmdPlus, "cmdPlus");
            this.cmdPlus.Name = "cmdPlus";
            this.toolTip1.SetToolTip(this.cmdPlus, resources.GetString("cmdPlus.ToolTip"));
            this.cmdPlus.UseVisualStyleBackColor = true;
            this.cmdPlus.Click += new System.EventHandler(this.cmdPlus_Click);
            // 
            // lblKommentar
            // 
            resources.ApplyResources(this.lblKommentar, "lblKommentar");
            this.lblKommentar.Name = "lblKommentar";
            this.toolTip1.SetToolTip(this.lblKommentar, resources.GetString("lblKommentar.ToolTip"));
            // 
            // panelFilter
            // 
            resources.ApplyResources(this.panelFilter, "panelFilter");
            this.panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFilter.Controls.Add(this.label2);
            this.panelFilter.Controls.Add(this.label3);
            this.panelFilter.Controls.Add(this.label4);
            this.panelFilter.Controls.Add(this.label5);
            this.panelFilter.Controls.Add(this.label6);
            this.panelFilter.Controls.Add(this.trackBar1);
            this.panelFilter.Controls.Add(this.label1);
            this.panelFilter.Controls.Add(this.groupBox1);
            this.panelFilter.Controls.Add(this.cmdSet);
            this.panelFilter.Controls.Add(this.dateditFilterBegin);
            this.panelFilter.Controls.Add(this.label7);
            this.panelFilter.Name = "panelFilter";
            this.toolTip1.SetToolTip(this.panelFilter, resources.GetString("panelFilter.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // chkFixSkalierung
            // 
            resources.ApplyResources(this.chkFixSkalierung, "chkFixSkalierung");
            this.chkFixSkalierung.Name = "chkFixSkalierung";
            this.toolTip1.SetToolTip(this.chkFixSkalierung, resources.GetString("chkFixSkalierung.ToolTip"));
            this.chkFixSkalierung.UseVisualStyleBackColor = true;
            this.chkFixSkalierung.CheckedChanged += new System.EventHandler(this.chkFixSkalierung_CheckedChanged);
            // 
            // chkFilteranpassen
            // 
            resources.ApplyResources(this.chkFilteranpassen, "chkFilteranpassen");
            this.chkFilteranpassen.Checked = true;
            this.chkFilteranpassen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFilteranpassen.Name = "chkFilteranpassen";
            this.toolTip1.SetToolTip(this.chkFilteranpassen, resources.GetString("chkFilteranpassen.ToolTip"));
            this.chkFilteranpassen.UseVisualStyleBackColor = true;
            // 
            // ucKommentar
            // 
            resources.ApplyResources(this.ucKommentar, "ucKommentar");
            this.ucKommentar.DataMember = "Kommentar";
            this.ucKommentar.DisplayName = null;
            this.ucKommentar.FillComboWithChild = false;
            this.ucKommentar.GesamteBreite = true;
            this.ucKommentar.IndexDataControl = 2;
            this.ucKommentar.IstDateinameExport = false;
            this.ucKommentar.IstDateinameImport = false;
            this.ucKommentar.KeineEinheit = false;
            this.ucKommentar.Multiline = true;
            this.ucKommentar.Name = "ucKommentar";
            this.ucKommentar.RefCombo_EntityInListCondition = null;
            this.ucKommentar.ReferenzAlsCombobox = false;
            this.ucKommentar.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.Vertical;
            this.toolTip1.SetToolTip(this.ucKommentar, resources.GetString("ucKommentar.ToolTip"));
            this.ucKommentar.UseCompatibleTextRendering = false;
            // 
            // ucModellregen
            // 
            resources.ApplyResources(this.ucModellregen, "ucModellregen");
            this.ucModellregen.ControlPosition = 70;
            this.ucModellregen.DataMember = "Modellregen";
            this.ucModellregen.DisplayName = null;
            this.ucModellregen.FillComboWithChild = false;
            this.ucModellregen.GesamteBreite = false;
            this.ucModellregen.IndexDataControl = 1;
            this.ucModellregen.IstDateinameExport = false;
            this.ucModellregen.IstDateinameImport = false;
            this.ucModellregen.KeineEinheit = false;
            this.ucModellregen.Multiline = false;
            this.ucModellregen.Name = "ucModellregen";
            this.ucModellregen.RefCombo_EntityInListCondition = null;
            this.ucModellregen.ReferenzAlsCombobox = false;
            this.ucModellregen.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.ucModellregen, resources.GetString("ucModellregen.ToolTip"));
            this.ucModellregen.UseCompatibleTextRendering = false;
            // 
            // ucIntervallbreite
            // 
            resources.ApplyResources(this.ucIntervallbreite, "ucIntervallbreite");
            this.ucIntervallbreite.DataMember = "Intervallbreite";
            this.ucIntervallbreite.DisplayName = null;
            this.ucIntervallbreite.FillComboWithChild = false;
            this.ucIntervallbreite.GesamteBreite = false;
            this.ucIntervallbreite.IndexDataControl = 4;
            this.ucIntervallbreite.IstDateinameExport = false;
            this.ucIntervallbreite.IstDateinameImport = false;
            this.ucIntervallbreite.KeineEinheit = false;
            this.ucIntervallbreite.Multiline = false;
            this.ucIntervallbreite.Name = "ucIntervallbreite";
            this.ucIntervallbreite.RefCombo_EntityInListCondition = null;
            this.ucIntervallbreite.ReferenzAlsCombobox = false;
            this.ucIntervallbreite.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.ucIntervallbreite, resources.GetString("ucIntervallbreite.ToolTip"));
            this.ucIntervallbreite.UseCompatibleTextRendering = false;
            // 
            // ucRegenende
            // 
            resources.ApplyResources(this.ucRegenende, "ucRegenende");
            this.ucRegenende.ControlPosition = 70;
            this.ucRegenende.CustomFormat = " dd.MM.yyyy  HH:mm:ss";
            this.ucRegenende.DataMember = "Regenende";
            this.ucRegenende.DisplayName = null;
            this.ucRegenende.FillComboWithChild = false;
            this.ucRegenende.GesamteBreite = false;
            this.ucRegenende.IndexDataControl = 1;
            this.ucRegenende.IstDateinameExport = false;
            this.ucRegenende.IstDateinameImport = false;
            this.ucRegenende.KeineEinheit = false;
            this.ucRegenende.Multiline = false;
            this.ucRegenende.Name = "ucRegenende";
            this.ucRegenende.RefCombo_EntityInListCondition = null;
            this.ucRegenende.ReferenzAlsCombobox = false;
            this.ucRegenende.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.ucRegenende, resources.GetString("ucRegenende.ToolTip"));
            this.ucRegenende.UseCompatibleTextRendering = false;
            // 
            // ucRegenbeginn
            // 
            resources.ApplyResources(this.ucRegenbeginn, "ucRegenbeginn");
            this.ucRegenbeginn.ControlPosition = 90;
            this.ucRegenbeginn.CustomFormat = " dd.MM.yyyy  HH:mm:ss";
            this.ucRegenbeginn.DataMember = "Regenbeginn";
            this.ucRegenbeginn.DisplayName = null;
            this.ucRegenbeginn.FillComboWithChild = false;
            this.ucRegenbeginn.GesamteBreite = false;
            this.ucRegenbeginn.IndexDataControl = 1;
            this.ucRegenbeginn.IstDateinameExport = false;
            this.ucRegenbeginn.IstDateinameImport = false;
            this.ucRegenbeginn.KeineEinheit = false;
            this.ucRegenbeginn.Multiline = false;
            this.ucRegenbeginn.Name = "ucRegenbeginn";
            this.ucRegenbeginn.RefCombo_EntityInListCondition = null;
            this.ucRegenbeginn.ReferenzAlsCombobox = false;
            this.ucRegenbeginn.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.ucRegenbeginn, resources.GetString("ucRegenbeginn.ToolTip"));
            this.ucRegenbeginn.UseCompatibleTextRendering = false;
            // 
            // ucRegenschreiber
            // 
            resources.ApplyResources(this.ucRegenschreiber, "ucRegenschreiber");
            this.ucRegenschreiber.ControlPosition = 90;
            this.ucRegenschreiber.DataMember = "Regenschreiber";
            this.ucRegenschreiber.DisplayName = null;
            this.ucRegenschreiber.FillComboWithChild = false;
            this.ucRegenschreiber.GesamteBreite = false;
            this.ucRegenschreiber.IndexDataControl = 1;
            this.ucRegenschreiber.IstDateinameExport = false;
            this.ucRegenschreiber.IstDateinameImport = false;
            this.ucRegenschreiber.KeineEinheit = false;
            this.ucRegenschreiber.Multiline = false;
            this.ucRegenschreiber.Name = "ucRegenschreiber";
            this.ucRegenschreiber.RefCombo_EntityInListCondition = null;
            this.ucRegenschreiber.ReferenzAlsCombobox = true;
            this.ucRegenschreiber.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.ucRegenschreiber, resources.GetString("ucRegenschreiber.ToolTip"));
            this.ucRegenschreiber.UseCompatibleTextRendering = false;
            // 
            // ucStation
            // 
            resources.ApplyResources(this.ucStation, "ucStation");
            this.ucStation.ControlPosition = 90;
            this.ucStation.DataMember = "Station";
            this.ucStation.DisplayName = null;
            this.ucStation.FillComboWithChild = false;
            this.ucStation.GesamteBreite = false;
            this.ucStation.IndexDataControl = 1;
            this.ucStation.IstDateinameExport = false;
            this.ucStation.IstDateinameImport = false;
            this.ucStation.KeineEinheit = false;
            this.ucStation.Multiline = false;
            this.ucStation.Name = "ucStation";
            this.ucStation.RefCombo_EntityInListCondition = null;
            this.ucStation.ReferenzAlsCombobox = false;
            this.ucStation.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.ucStation, resources.GetString("ucStation.ToolTip"));
            this.ucStation.UseCompatibleTextRendering = false;
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.ControlPosition = 90;
            this.txtName.DataMember = "Name";
            this.txtName.DisplayName = null;
            this.txtName.FillComboWithChild = false;
            this.txtName.GesamteBreite = false;
            this.txtName.IndexDataControl = 1;
            this.txtName.IstDateinameExport = false;
            this.txtName.IstDateinameImport = false;
            this.txtName.KeineEinheit = false;
            this.txtName.Multiline = false;
            this.txtName.Name = "txtName";
            this.txtName.RefCombo_EntityInListCondition = null;
            this.txtName.ReferenzAlsCombobox = false;
            this.txtName.ScrollbarsBeiTextfeld = System.Windows.Forms.ScrollBars.None;
            this.toolTip1.SetToolTip(this.txtName, resources.GetString("txtName.ToolTip"));
            this.txtName.UseCompatibleTextRendering = false;
            // 
            // UCRegenreihe
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkFilteranpassen);
            this.Controls.Add(this.chkFixSkalierung);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.lblKommentar);
            this.Controls.Add(this.ucKommentar);
            this.Controls.Add(this.ucModellregen);
            this.Controls.Add(this.ucIntervallbreite);
            this.Controls.Add(this.ucRegenende);
            this.Controls.Add(this.ucRegenbeginn);
            this.Controls.Add(this.ucRegenschreiber);
            this.Controls.Add(this.cmdEinfuegen);
            this.Controls.Add(this.chkFiltern);
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.chrtRegendaten);
            this.Controls.Add(this.lblIntervall);
            this.Controls.Add(this.lblIntervallBeschr);
            this.Controls.Add(this.lblZeitpunktBeschr);
            this.Controls.Add(this.lblDatum);
            this.Controls.Add(this.cmdSavePichture);
            this.Controls.Add(this.cmdAnfuegen);
            this.Controls.Add(this.cmdSetIntervallbreite);
            this.Controls.Add(this.cmdImport);
            this.Controls.Add(this.gridRegen);
            this.Controls.Add(this.ucStation);
            this.Controls.Add(this.txtName);
            this.MinimumSize = new System.Drawing.Size(790, 604);
            this.Name = "UCRegenreihe";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.gridRegen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrtRegendaten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateditFilterBegin)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Evdania.Gui.Forms.EvdaniaUserControl txtName;
        private Evdania.Gui.Forms.EvdaniaUserControl ucStation;
        private System.Windows.Forms.DataGridView gridRegen;
        private System.Windows.Forms.Button cmdImport;
        private System.Windows.Forms.Button cmdSetIntervallbreite;
        private System.Windows.Forms.Button cmdAnfuegen;
        private System.Windows.Forms.Button cmdSavePichture;
        private System.Windows.Forms.Label lblIntervall;
        private System.Windows.Forms.Label lblIntervallBeschr;
        private System.Windows.Forms.Label lblZeitpunktBeschr;
        private System.Windows.Forms.Label lblDatum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label label7;
        private C1.Win.C1Chart.C1Chart chrtRegendaten;
        private System.Windows.Forms.CheckBox chkFiltern;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdEinfuegen;
        private Evdania.Gui.Forms.EvdaniaUserControl ucRegenschreiber;
        private Evdania.Gui.Forms.EvdaniaUserControl ucRegenbeginn;
        private Evdania.Gui.Forms.EvdaniaUserControl ucRegenende;
        private Evdania.Gui.Forms.EvdaniaUserControl ucIntervallbreite;
        private Evdania.Gui.Forms.EvdaniaUserControl ucModellregen;
        private C1.Win.C1Input.C1DateEdit dateditFilterBegin;
        private System.Windows.Forms.Button cmdSet;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cmdMinus;
        private System.Windows.Forms.Button cmdPlus;
        private Evdania.Gui.Forms.EvdaniaUserControl ucKommentar;
        private System.Windows.Forms.Label lblKommentar;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkFixSkalierung;
        private System.Windows.Forms.CheckBox chkFilteranpassen;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
