using System;
using Evdania.Gui.Forms;
using System.ComponentModel;
using System.Windows.Forms;
#region Evdania Usings
using System.Data;
using System.Drawing;
using C1.Win.C1Chart;
using C1.Win.C1List;
using C1.Win.C1TrueDBGrid;
using Evdania.Extran.Data.DataObjects;
using Evdania.Gui.Controls;
using Evdania.IO;
#endregion Evdania Usings

namespace Evdania.Viewer.Core
{
    public partial class FrmAnimation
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAnimation));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.cbKnoten = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbKanten = new System.Windows.Forms.ComboBox();
            this.chkGanglinien = new System.Windows.Forms.CheckBox();
            this.chkLaengsschnitt = new System.Windows.Forms.CheckBox();
            this.txtGangliniendauer = new System.Windows.Forms.NumericUpDown();
            this.lstBalken = new C1.Win.C1List.C1List();
            this.lblGangliniendauer = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageKnoten = new System.Windows.Forms.TabPage();
            this.btnSaveKnoten = new System.Windows.Forms.Button();
            this.btnAssistentKnoten = new System.Windows.Forms.Button();
            this.btnStatistikKnoten = new System.Windows.Forms.Button();
            this.txtStatistikKnoten = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gridKnoten = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.tabPageKanten = new System.Windows.Forms.TabPage();
            this.btnSaveKanten = new System.Windows.Forms.Button();
            this.btnAssistentKanten = new System.Windows.Forms.Button();
            this.btnStatistikKanten = new System.Windows.Forms.Button();
            this.txtStatistikKanten = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.gridKanten = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.tabPageBalken = new System.Windows.Forms.TabPage();
            this.tabPageGanglinien = new System.Windows.Forms.TabPage();
            this.tabPageSteuerung = new System.Windows.Forms.TabPage();
            this.txtTimer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtZeitpunkt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.btnStep = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnEinstellungen = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.txtGangliniendauer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstBalken)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageKnoten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKnoten)).BeginInit();
            this.tabPageKanten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKanten)).BeginInit();
            this.tabPageBalken.SuspendLayout();
            this.tabPageGanglinien.SuspendLayout();
            this.tabPageSteuerung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.c1SuperTooltip1.SetToolTip(this.btnOK, resources.GetString("btnOK.ToolTip"));
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.Name = "btnAbort";
            this.c1SuperTooltip1.SetToolTip(this.btnAbort, resources.GetString("btnAbort.ToolTip"));
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // cbKnoten
            // 
            this.cbKnoten.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKnoten.FormattingEnabled = true;
            resources.ApplyResources(this.cbKnoten, "cbKnoten");
            this.cbKnoten.Name = "cbKnoten";
            this.c1SuperTooltip1.SetToolTip(this.cbKnoten, resources.GetString("cbKnoten.ToolTip"));
            this.cbKnoten.SelectedIndexChanged += new System.EventHandler(this.cbKnoten_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbKanten
            // 
            this.cbKanten.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKanten.FormattingEnabled = true;
            resources.ApplyResources(this.cbKanten, "cbKanten");
            this.cbKanten.Name = "cbKanten";
            this.c1SuperTooltip1.SetToolTip(this.cbKanten, resources.GetString("cbKanten.ToolTip"));
            this.cbKanten.SelectedIndexChanged += new System.EventHandler(this.cbKanten_SelectedIndexChanged);
            // 
            // chkGanglinien
            // 
            resources.ApplyResources(this.chkGanglinien, "chkGanglinien");
            this.chkGanglinien.Checked = true;
            this.chkGanglinien.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGanglinien.Name = "chkGanglinien";
            this.c1SuperTooltip1.SetToolTip(this.chkGanglinien, resources.GetString("chkGanglinien.ToolTip"));
            this.chkGanglinien.UseVisualStyleBackColor = true;
            this.chkGanglinien.CheckedChanged += new System.EventHandler(this.chkGanglinien_CheckedChanged);
            // 
            // chkLaengsschnitt
            // 
            resources.ApplyResources(this.chkLaengsschnitt, "chkLaengsschnitt");
            this.chkLaengsschnitt.Checked = true;
            this.chkLaengsschnitt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLaengsschnitt.Name = "chkLaengsschnitt";
            this.c1SuperTooltip1.SetToolTip(this.chkLaengsschnitt, resources.GetString("chkLaengsschnitt.ToolTip"));
            this.chkLaengsschnitt.UseVisualStyleBackColor = true;
            // 
            // txtGangliniendauer
            // 
            this.txtGangliniendauer.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            resources.ApplyResources(this.txtGangliniendauer, "txtGangliniendauer");
            this.txtGangliniendauer.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtGangliniendauer.Name = "txtGangliniendauer";
            this.c1SuperTooltip1.SetToolTip(this.txtGangliniendauer, resources.GetString("txtGangliniendauer.ToolTip"));
            this.txtGangliniendauer.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // lstBalken
            // 
            this.lstBalken.AddItemSeparator = ';';
            this.lstBalken.AllowColMove = false;
            this.lstBalken.AllowSort = false;
            resources.ApplyResources(this.lstBalken, "lstBalken");
            this.lstBalken.ColumnHeaders = false;
            this.lstBalken.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
            this.lstBalken.DeadAreaBackColor = System.Drawing.SystemColors.ControlDark;
            this.lstBalken.ExtendRightColumn = true;
            this.lstBalken.Images.Add(((System.Drawing.Image)(resources.GetObject("lstBalken.Images"))));
            this.lstBalken.MatchEntryTimeout = ((long)(2000));
            this.lstBalken.Name = "lstBalken";
            // 
            // 
            // 
            this.lstBalken.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.lstBalken.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.lstBalken.PreviewInfo.ZoomFactor = 75;
            this.lstBalken.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("lstBalken.PrintInfo.PageSettings")));
            this.lstBalken.PropBag = resources.GetString("lstBalken.PropBag");
            this.lstBalken.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.lstBalken.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.lstBalken.SelectionMode = C1.Win.C1List.SelectionModeEnum.CheckBox;
            this.lstBalken.ShowHeaderCheckBox = false;
            this.c1SuperTooltip1.SetToolTip(this.lstBalken, resources.GetString("lstBalken.ToolTip"));
            // 
            // lblGangliniendauer
            // 
            resources.ApplyResources(this.lblGangliniendauer, "lblGangliniendauer");
            this.lblGangliniendauer.Name = "lblGangliniendauer";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageKnoten);
            this.tabControl1.Controls.Add(this.tabPageKanten);
            this.tabControl1.Controls.Add(this.tabPageBalken);
            this.tabControl1.Controls.Add(this.tabPageGanglinien);
            this.tabControl1.Controls.Add(this.tabPageSteuerung);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageKnoten
            // 
            this.tabPageKnoten.Controls.Add(this.btnSaveKnoten);
            this.tabPageKnoten.Controls.Add(this.btnAssistentKnoten);
            this.tabPageKnoten.Controls.Add(this.btnStatistikKnoten);
            this.tabPageKnoten.Controls.Add(this.txtStatistikKnoten);
            this.tabPageKnoten.Controls.Add(this.label5);
            this.tabPageKnoten.Controls.Add(this.gridKnoten);
            this.tabPageKnoten.Controls.Add(this.cbKnoten);
            this.tabPageKnoten.Controls.Add(this.label1);
            resources.ApplyResources(this.tabPageKnoten, "tabPageKnoten");
            this.tabPageKnoten.Name = "tabPageKnoten";
            this.tabPageKnoten.UseVisualStyleBackColor = true;
            // 
            // btnSaveKnoten
            // 
            resources.ApplyResources(this.btnSaveKnoten, "btnSaveKnoten");
            this.btnSaveKnoten.Name = "btnSaveKnoten";
            this.c1SuperTooltip1.SetToolTip(this.btnSaveKnoten, resources.GetString("btnSaveKnoten.ToolTip"));
            this.btnSaveKnoten.UseVisualStyleBackColor = true;
            this.btnSaveKnoten.Click += new System.EventHandler(this.btnSaveKnoten_Click);
            // 
            // btnAssistentKnoten
            // 
            resources.ApplyResources(this.btnAssistentKnoten, "btnAssistentKnoten");
            this.btnAssistentKnoten.Name = "btnAssistentKnoten";
            this.c1SuperTooltip1.SetToolTip(this.btnAssistentKnoten, resources.GetString("btnAssistentKnoten.ToolTip"));
            this.btnAssistentKnoten.UseVisualStyleBackColor = true;
            this.btnAssistentKnoten.Click += new System.EventHandler(this.btnAssistentKnoten_Click);
            // 
            // btnStatistikKnoten
            // 
            resources.ApplyResources(this.btnStatistikKnoten, "btnStatistikKnoten");
            this.btnStatistikKnoten.Name = "btnStatistikKnoten";
            this.c1SuperTooltip1.SetToolTip(this.btnStatistikKnoten, resources.GetString("btnStatistikKnoten.ToolTip"));
            this.btnStatistikKnoten.UseVisualStyleBackColor = true;
            this.btnStatistikKnoten.Click += new System.EventHandler(this.btnStatistikKnoten_Click);
            // 
            // txtStatistikKnoten
            // 
            resources.ApplyResources(this.txtStatistikKnoten, "txtStatistikKnoten");
            this.txtStatistikKnoten.Name = "txtStatistikKnoten";
            this.txtStatistikKnoten.ReadOnly = true;
            this.c1SuperTooltip1.SetToolTip(this.txtStatistikKnoten, resources.GetString("txtStatistikKnoten.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // gridKnoten
            // 
            resources.ApplyResources(this.gridKnoten, "gridKnoten");
            this.gridKnoten.Images.Add(((System.Drawing.Image)(resources.GetObject("gridKnoten.Images"))));
            this.gridKnoten.Name = "gridKnoten";
            // 
            // 
            // 
            this.gridKnoten.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.gridKnoten.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.gridKnoten.PreviewInfo.ZoomFactor = 75;
            this.gridKnoten.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("gridKnoten.PrintInfo.PageSettings")));
            this.gridKnoten.AfterColUpdate += new C1.Win.C1TrueDBGrid.ColEventHandler(this.grid_AfterColUpdate);
            this.gridKnoten.FetchCellStyle += new C1.Win.C1TrueDBGrid.FetchCellStyleEventHandler(this.grid_FetchCellStyle);
            this.gridKnoten.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.grid_Error);
            this.gridKnoten.PropBag = resources.GetString("gridKnoten.PropBag");
            // 
            // tabPageKanten
            // 
            this.tabPageKanten.Controls.Add(this.btnSaveKanten);
            this.tabPageKanten.Controls.Add(this.btnAssistentKanten);
            this.tabPageKanten.Controls.Add(this.btnStatistikKanten);
            this.tabPageKanten.Controls.Add(this.txtStatistikKanten);
            this.tabPageKanten.Controls.Add(this.label6);
            this.tabPageKanten.Controls.Add(this.gridKanten);
            this.tabPageKanten.Controls.Add(this.cbKanten);
            this.tabPageKanten.Controls.Add(this.label2);
            resources.ApplyResources(this.tabPageKanten, "tabPageKanten");
            this.tabPageKanten.Name = "tabPageKanten";
            this.tabPageKanten.UseVisualStyleBackColor = true;
            // 
            // btnSaveKanten
            // 
            resources.ApplyResources(this.btnSaveKanten, "btnSaveKanten");
            this.btnSaveKanten.Name = "btnSaveKanten";
            this.c1SuperTooltip1.SetToolTip(this.btnSaveKanten, resources.GetString("btnSaveKanten.ToolTip"));
            this.btnSaveKanten.UseVisualStyleBackColor = true;
            this.btnSaveKanten.Click += new System.EventHandler(this.btnSaveKanten_Click);
            // 
            // btnAssistentKanten
            // 
            resources.ApplyResources(this.btnAssistentKanten, "btnAssistentKanten");
            this.btnAssistentKanten.Name = "btnAssistentKanten";
            this.c1SuperTooltip1.SetToolTip(this.btnAssistentKanten, resources.GetString("btnAssistentKanten.ToolTip"));
            this.btnAssistentKanten.UseVisualStyleBackColor = true;
            this.btnAssistentKanten.Click += new System.EventHandler(this.btnAssistentKanten_Click);
            // 
            // btnStatistikKanten
            // 
            resources.ApplyResources(this.btnStatistikKanten, "btnStatistikKanten");
            this.btnStatistikKanten.Name = "btnStatistikKanten";
            this.c1SuperTooltip1.SetToolTip(this.btnStatistikKanten, resources.GetString("btnStatistikKanten.ToolTip"));
            this.btnStatistikKanten.UseVisualStyleBackColor = true;
            this.btnStatistikKanten.Click += new System.EventHandler(this.btnStatistikKanten_Click);
            // 
            // txtStatistikKanten
            // 
            resources.ApplyResources(this.txtStatistikKanten, "txtStatistikKanten");
            this.txtStatistikKanten.Name = "txtStatistikKanten";
            this.txtStatistikKanten.ReadOnly = true;
            this.c1SuperTooltip1.SetToolTip(this.txtStatistikKanten, resources.GetString("txtStatistikKanten.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // gridKanten
            // 
            resources.ApplyResources(this.gridKanten, "gridKanten");
            this.gridKanten.Images.Add(((System.Drawing.Image)(resources.GetObject("gridKanten.Images"))));
            this.gridKanten.Name = "gridKanten";
            // 
            // 
            // 
            this.gridKanten.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.gridKanten.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.gridKanten.PreviewInfo.ZoomFactor = 75;
            this.gridKanten.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("gridKanten.PrintInfo.PageSettings")));
            this.gridKanten.AfterColUpdate += new C1.Win.C1TrueDBGrid.ColEventHandler(this.grid_AfterColUpdate);
            this.gridKanten.FetchCellStyle += new C1.Win.C1TrueDBGrid.FetchCellStyleEventHandler(this.grid_FetchCellStyle);
            this.gridKanten.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.grid_Error);
            this.gridKanten.PropBag = resources.GetString("gridKanten.PropBag");
            // 
            // tabPageBalken
            // 
            this.tabPageBalken.Controls.Add(this.lstBalken);
            resources.ApplyResources(this.tabPageBalken, "tabPageBalken");
            this.tabPageBalken.Name = "tabPageBalken";
            this.tabPageBalken.UseVisualStyleBackColor = true;
            // 
            // tabPageGanglinien
            // 
            this.tabPageGanglinien.Controls.Add(this.chkGanglinien);
            this.tabPageGanglinien.Controls.Add(this.lblGangliniendauer);
            this.tabPageGanglinien.Controls.Add(this.chkLaengsschnitt);
            this.tabPageGanglinien.Controls.Add(this.txtGangliniendauer);
            resources.ApplyResources(this.tabPageGanglinien, "tabPageGanglinien");
            this.tabPageGanglinien.Name = "tabPageGanglinien";
            this.tabPageGanglinien.UseVisualStyleBackColor = true;
            // 
            // tabPageSteuerung
            // 
            this.tabPageSteuerung.Controls.Add(this.txtTimer);
            this.tabPageSteuerung.Controls.Add(this.label3);
            this.tabPageSteuerung.Controls.Add(this.txtZeitpunkt);
            this.tabPageSteuerung.Controls.Add(this.label4);
            this.tabPageSteuerung.Controls.Add(this.btnReset);
            this.tabPageSteuerung.Controls.Add(this.trackBar1);
            this.tabPageSteuerung.Controls.Add(this.btnStep);
            this.tabPageSteuerung.Controls.Add(this.btnPause);
            this.tabPageSteuerung.Controls.Add(this.btnStart);
            resources.ApplyResources(this.tabPageSteuerung, "tabPageSteuerung");
            this.tabPageSteuerung.Name = "tabPageSteuerung";
            this.tabPageSteuerung.UseVisualStyleBackColor = true;
            // 
            // txtTimer
            // 
            resources.ApplyResources(this.txtTimer, "txtTimer");
            this.txtTimer.Name = "txtTimer";
            this.c1SuperTooltip1.SetToolTip(this.txtTimer, resources.GetString("txtTimer.ToolTip"));
            this.txtTimer.TextChanged += new System.EventHandler(this.txtTimer_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtZeitpunkt
            // 
            resources.ApplyResources(this.txtZeitpunkt, "txtZeitpunkt");
            this.txtZeitpunkt.Name = "txtZeitpunkt";
            this.txtZeitpunkt.ReadOnly = true;
            this.c1SuperTooltip1.SetToolTip(this.txtZeitpunkt, resources.GetString("txtZeitpunkt.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.c1SuperTooltip1.SetToolTip(this.btnReset, resources.GetString("btnReset.ToolTip"));
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.Name = "trackBar1";
            this.c1SuperTooltip1.SetToolTip(this.trackBar1, resources.GetString("trackBar1.ToolTip"));
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // btnStep
            // 
            resources.ApplyResources(this.btnStep, "btnStep");
            this.btnStep.Name = "btnStep";
            this.c1SuperTooltip1.SetToolTip(this.btnStep, resources.GetString("btnStep.ToolTip"));
            this.btnStep.UseVisualStyleBackColor = true;
            this.btnStep.Click += new System.EventHandler(this.btnStep_Click);
            // 
            // btnPause
            // 
            resources.ApplyResources(this.btnPause, "btnPause");
            this.btnPause.Name = "btnPause";
            this.c1SuperTooltip1.SetToolTip(this.btnPause, resources.GetString("btnPause.ToolTip"));
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.c1SuperTooltip1.SetToolTip(this.btnStart, resources.GetString("btnStart.ToolTip"));
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnEinstellungen
            // 
            resources.ApplyResources(this.btnEinstellungen, "btnEinstellungen");
            this.btnEinstellungen.Name = "btnEinstellungen";
            this.c1SuperTooltip1.SetToolTip(this.btnEinstellungen, resources.GetString("btnEinstellungen.ToolTip"));
            this.btnEinstellungen.UseVisualStyleBackColor = true;
            this.btnEinstellungen.Click += new System.EventHandler(this.btnEinstellungen_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.c1SuperTooltip1.ShowAlways = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.c1SuperTooltip1.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // FrmAnimation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnEinstellungen);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FrmAnimation";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAnimationEinstellungen_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmAnimation_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.txtGangliniendauer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstBalken)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageKnoten.ResumeLayout(false);
            this.tabPageKnoten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKnoten)).EndInit();
            this.tabPageKanten.ResumeLayout(false);
            this.tabPageKanten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKanten)).EndInit();
            this.tabPageBalken.ResumeLayout(false);
            this.tabPageGanglinien.ResumeLayout(false);
            this.tabPageGanglinien.PerformLayout();
            this.tabPageSteuerung.ResumeLayout(false);
            this.tabPageSteuerung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Button btnOK;
        private Button btnAbort;
        private ComboBox cbKnoten;
        private Label label1;
        private Label label2;
        private ComboBox cbKanten;
        private CheckBox chkGanglinien;
        private CheckBox chkLaengsschnitt;
        private NumericUpDown txtGangliniendauer;
        private C1List lstBalken;
        private Label lblGangliniendauer;
        private TabControl tabControl1;
        private TabPage tabPageKnoten;
        private TabPage tabPageKanten;
        private TabPage tabPageBalken;
        private TabPage tabPageGanglinien;
        private TabPage tabPageSteuerung;
        private Button btnEinstellungen;
        private TextBox txtTimer;
        private Label label3;
        private TextBox txtZeitpunkt;
        private Label label4;
        private Button btnReset;
        private TrackBar trackBar1;
        private Button btnStep;
        private Button btnPause;
        private Button btnStart;
        private Timer timer1;
        private TextBox txtStatistikKnoten;
        private Label label5;
        private C1TrueDBGrid gridKnoten;
        private Button btnStatistikKnoten;
        private Button btnAssistentKnoten;
        private Button btnAssistentKanten;
        private Button btnStatistikKanten;
        private TextBox txtStatistikKanten;
        private Label label6;
        private C1TrueDBGrid gridKanten;
        private C1.Win.C1SuperTooltip.C1SuperTooltip c1SuperTooltip1;
        private Button btnHelp;
        private Button btnSaveKnoten;
        private Button btnSaveKanten;
    }
}
