namespace CalveNia.HE7Flooding2D.Parameters.Simulation2D
{
	partial class He7Simulation2DControl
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
			System.Windows.Forms.Label lblMinTimeStep;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(He7Simulation2DControl));
			this.pnlListToolbar = new System.Windows.Forms.Panel();
			this.btnCopy = new System.Windows.Forms.Button();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnRename = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lbItems = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dtOutputTimestep = new System.Windows.Forms.DateTimePicker();
			this.chkOutputTimestepsActive = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbModelName = new CalveNia.HE7Flooding2D.CommonControls.Fog2DItemSelectionContol();
			this.groupBoxExtran = new System.Windows.Forms.GroupBox();
			this.dtExtranSimulationEnd = new System.Windows.Forms.DateTimePicker();
			this.dtExtranSimulationStart = new System.Windows.Forms.DateTimePicker();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtHystemParameterSet = new FOG.Common.FOGTextControl(this.components);
			this.cmbExtranParameterSet = new FOG.Common.Controls.FogIdEnumerationComboBox();
			this.labelExtranParameterSet = new System.Windows.Forms.Label();
			this.panelStart2DSimulationLater = new System.Windows.Forms.Panel();
			this.btnTakeStartFromExtran = new System.Windows.Forms.Button();
			this.dtSimulationStart = new System.Windows.Forms.DateTimePicker();
			this.chkStart2DLater = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.numMinExchangeTimestep = new FOG.Common.FogNumericControl(this.components);
			this.lblTimeStep = new System.Windows.Forms.Label();
			this.numMaxExchangeTimestep = new FOG.Common.FogNumericControl(this.components);
			this.textBoxName = new FOG.Common.FOGTextControl(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.buttonSimulation = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtResultDirectory = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			lblMinTimeStep = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblMinTimeStepUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblmaxTimeStepUnit = new System.Windows.Forms.Label();
			this.pnlListToolbar.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBoxExtran.SuspendLayout();
			this.panelStart2DSimulationLater.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblMinTimeStep
			// 
			resources.ApplyResources(lblMinTimeStep, "lblMinTimeStep");
			lblMinTimeStep.Name = "lblMinTimeStep";
			this.toolTip.SetToolTip(lblMinTimeStep, resources.GetString("lblMinTimeStep.ToolTip"));
			// 
			// lblMinTimeStepUnits
			// 
			resources.ApplyResources(lblMinTimeStepUnits, "lblMinTimeStepUnits");
			lblMinTimeStepUnits.Name = "lblMinTimeStepUnits";
			this.toolTip.SetToolTip(lblMinTimeStepUnits, resources.GetString("lblMinTimeStepUnits.ToolTip"));
			// 
			// lblmaxTimeStepUnit
			// 
			resources.ApplyResources(lblmaxTimeStepUnit, "lblmaxTimeStepUnit");
			lblmaxTimeStepUnit.Name = "lblmaxTimeStepUnit";
			this.toolTip.SetToolTip(lblmaxTimeStepUnit, resources.GetString("lblmaxTimeStepUnit.ToolTip"));
			// 
			// pnlListToolbar
			// 
			resources.ApplyResources(this.pnlListToolbar, "pnlListToolbar");
			this.pnlListToolbar.Controls.Add(this.btnCopy);
			this.pnlListToolbar.Controls.Add(this.btnRename);
			this.pnlListToolbar.Controls.Add(this.btnDelete);
			this.pnlListToolbar.Controls.Add(this.btnAdd);
			this.pnlListToolbar.Name = "pnlListToolbar";
			this.toolTip.SetToolTip(this.pnlListToolbar, resources.GetString("pnlListToolbar.ToolTip"));
			// 
			// btnCopy
			// 
			resources.ApplyResources(this.btnCopy, "btnCopy");
			this.btnCopy.ImageList = this.imageList;
			this.btnCopy.Name = "btnCopy";
			this.toolTip.SetToolTip(this.btnCopy, resources.GetString("btnCopy.ToolTip"));
			this.btnCopy.UseVisualStyleBackColor = true;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.FromArgb(212, 208, 200);
			this.imageList.Images.SetKeyName(0, "add.bmp");
			this.imageList.Images.SetKeyName(1, "delete.bmp");
			this.imageList.Images.SetKeyName(2, "movedown.bmp");
			this.imageList.Images.SetKeyName(3, "moveup.bmp");
			this.imageList.Images.SetKeyName(4, "select.bmp");
			this.imageList.Images.SetKeyName(5, "unselect.bmp");
			this.imageList.Images.SetKeyName(6, "Rename.bmp");
			this.imageList.Images.SetKeyName(7, "FindOnMap.bmp");
			this.imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
			this.imageList.Images.SetKeyName(9, "copy.png");
			// 
			// btnRename
			// 
			resources.ApplyResources(this.btnRename, "btnRename");
			this.btnRename.ImageList = this.imageList;
			this.btnRename.Name = "btnRename";
			this.toolTip.SetToolTip(this.btnRename, resources.GetString("btnRename.ToolTip"));
			this.btnRename.UseVisualStyleBackColor = true;
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.ImageList = this.imageList;
			this.btnDelete.Name = "btnDelete";
			this.toolTip.SetToolTip(this.btnDelete, resources.GetString("btnDelete.ToolTip"));
			this.btnDelete.UseVisualStyleBackColor = true;
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.ImageList = this.imageList;
			this.btnAdd.Name = "btnAdd";
			this.toolTip.SetToolTip(this.btnAdd, resources.GetString("btnAdd.ToolTip"));
			this.btnAdd.UseVisualStyleBackColor = true;
			// 
			// lbItems
			// 
			resources.ApplyResources(this.lbItems, "lbItems");
			this.lbItems.FormattingEnabled = true;
			this.lbItems.Name = "lbItems";
			this.lbItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbItems.Sorted = true;
			this.toolTip.SetToolTip(this.lbItems, resources.GetString("lbItems.ToolTip"));
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.dtOutputTimestep);
			this.groupBox1.Controls.Add(this.chkOutputTimestepsActive);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmbModelName);
			this.groupBox1.Controls.Add(this.groupBoxExtran);
			this.groupBox1.Controls.Add(this.panelStart2DSimulationLater);
			this.groupBox1.Controls.Add(this.chkStart2DLater);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.txtComment);
			this.groupBox1.Controls.Add(this.numMinExchangeTimestep);
			this.groupBox1.Controls.Add(lblMinTimeStep);
			this.groupBox1.Controls.Add(this.lblTimeStep);
			this.groupBox1.Controls.Add(this.numMaxExchangeTimestep);
			this.groupBox1.Controls.Add(lblMinTimeStepUnits);
			this.groupBox1.Controls.Add(lblmaxTimeStepUnit);
			this.groupBox1.Controls.Add(this.textBoxName);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.buttonSimulation);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtResultDirectory);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.toolTip.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.toolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			// 
			// dtOutputTimestep
			// 
			resources.ApplyResources(this.dtOutputTimestep, "dtOutputTimestep");
			this.dtOutputTimestep.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtOutputTimestep.Name = "dtOutputTimestep";
			this.dtOutputTimestep.ShowUpDown = true;
			this.toolTip.SetToolTip(this.dtOutputTimestep, resources.GetString("dtOutputTimestep.ToolTip"));
			// 
			// chkOutputTimestepsActive
			// 
			resources.ApplyResources(this.chkOutputTimestepsActive, "chkOutputTimestepsActive");
			this.chkOutputTimestepsActive.Name = "chkOutputTimestepsActive";
			this.toolTip.SetToolTip(this.chkOutputTimestepsActive, resources.GetString("chkOutputTimestepsActive.ToolTip"));
			this.chkOutputTimestepsActive.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			// 
			// cmbModelName
			// 
			resources.ApplyResources(this.cmbModelName, "cmbModelName");
			this.cmbModelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbModelName.FormattingEnabled = true;
			this.cmbModelName.Ids = null;
			this.cmbModelName.Name = "cmbModelName";
			this.cmbModelName.NullValue = "<null>";
			this.toolTip.SetToolTip(this.cmbModelName, resources.GetString("cmbModelName.ToolTip"));
			this.cmbModelName.Type = CalveNia.HE7Flooding2D.CommonControls.ItemType.ModelItem;
			// 
			// groupBoxExtran
			// 
			resources.ApplyResources(this.groupBoxExtran, "groupBoxExtran");
			this.groupBoxExtran.Controls.Add(this.dtExtranSimulationEnd);
			this.groupBoxExtran.Controls.Add(this.dtExtranSimulationStart);
			this.groupBoxExtran.Controls.Add(this.label8);
			this.groupBoxExtran.Controls.Add(this.label7);
			this.groupBoxExtran.Controls.Add(this.label6);
			this.groupBoxExtran.Controls.Add(this.txtHystemParameterSet);
			this.groupBoxExtran.Controls.Add(this.cmbExtranParameterSet);
			this.groupBoxExtran.Controls.Add(this.labelExtranParameterSet);
			this.groupBoxExtran.Name = "groupBoxExtran";
			this.groupBoxExtran.TabStop = false;
			this.toolTip.SetToolTip(this.groupBoxExtran, resources.GetString("groupBoxExtran.ToolTip"));
			// 
			// dtExtranSimulationEnd
			// 
			resources.ApplyResources(this.dtExtranSimulationEnd, "dtExtranSimulationEnd");
			this.dtExtranSimulationEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtExtranSimulationEnd.Name = "dtExtranSimulationEnd";
			this.toolTip.SetToolTip(this.dtExtranSimulationEnd, resources.GetString("dtExtranSimulationEnd.ToolTip"));
			// 
			// dtExtranSimulationStart
			// 
			resources.ApplyResources(this.dtExtranSimulationStart, "dtExtranSimulationStart");
			this.dtExtranSimulationStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtExtranSimulationStart.Name = "dtExtranSimulationStart";
			this.toolTip.SetToolTip(this.dtExtranSimulationStart, resources.GetString("dtExtranSimulationStart.ToolTip"));
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			this.toolTip.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.toolTip.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			// 
			// txtHystemParameterSet
			// 
			resources.ApplyResources(this.txtHystemParameterSet, "txtHystemParameterSet");
			this.txtHystemParameterSet.Editable = false;
			this.txtHystemParameterSet.Name = "txtHystemParameterSet";
			this.txtHystemParameterSet.ReadOnly = true;
			this.toolTip.SetToolTip(this.txtHystemParameterSet, resources.GetString("txtHystemParameterSet.ToolTip"));
			this.txtHystemParameterSet.Value = "";
			// 
			// cmbExtranParameterSet
			// 
			resources.ApplyResources(this.cmbExtranParameterSet, "cmbExtranParameterSet");
			this.cmbExtranParameterSet.CanNullValue = true;
			this.cmbExtranParameterSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbExtranParameterSet.FormattingEnabled = true;
			this.cmbExtranParameterSet.Ids = null;
			this.cmbExtranParameterSet.Name = "cmbExtranParameterSet";
			this.cmbExtranParameterSet.NullValue = "<null>";
			this.toolTip.SetToolTip(this.cmbExtranParameterSet, resources.GetString("cmbExtranParameterSet.ToolTip"));
			// 
			// labelExtranParameterSet
			// 
			resources.ApplyResources(this.labelExtranParameterSet, "labelExtranParameterSet");
			this.labelExtranParameterSet.Name = "labelExtranParameterSet";
			this.toolTip.SetToolTip(this.labelExtranParameterSet, resources.GetString("labelExtranParameterSet.ToolTip"));
			// 
			// panelStart2DSimulationLater
			// 
			resources.ApplyResources(this.panelStart2DSimulationLater, "panelStart2DSimulationLater");
			this.panelStart2DSimulationLater.Controls.Add(this.btnTakeStartFromExtran);
			this.panelStart2DSimulationLater.Controls.Add(this.dtSimulationStart);
			this.panelStart2DSimulationLater.Name = "panelStart2DSimulationLater";
			this.toolTip.SetToolTip(this.panelStart2DSimulationLater, resources.GetString("panelStart2DSimulationLater.ToolTip"));
			// 
			// btnTakeStartFromExtran
			// 
			resources.ApplyResources(this.btnTakeStartFromExtran, "btnTakeStartFromExtran");
			this.btnTakeStartFromExtran.Name = "btnTakeStartFromExtran";
			this.toolTip.SetToolTip(this.btnTakeStartFromExtran, resources.GetString("btnTakeStartFromExtran.ToolTip"));
			this.btnTakeStartFromExtran.UseVisualStyleBackColor = true;
			this.btnTakeStartFromExtran.Click += new System.EventHandler(this.btnTakeStartFromExtran_Click);
			// 
			// dtSimulationStart
			// 
			resources.ApplyResources(this.dtSimulationStart, "dtSimulationStart");
			this.dtSimulationStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtSimulationStart.Name = "dtSimulationStart";
			this.toolTip.SetToolTip(this.dtSimulationStart, resources.GetString("dtSimulationStart.ToolTip"));
			// 
			// chkStart2DLater
			// 
			resources.ApplyResources(this.chkStart2DLater, "chkStart2DLater");
			this.chkStart2DLater.Name = "chkStart2DLater";
			this.toolTip.SetToolTip(this.chkStart2DLater, resources.GetString("chkStart2DLater.ToolTip"));
			this.chkStart2DLater.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.toolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			// 
			// txtComment
			// 
			resources.ApplyResources(this.txtComment, "txtComment");
			this.txtComment.Name = "txtComment";
			this.toolTip.SetToolTip(this.txtComment, resources.GetString("txtComment.ToolTip"));
			// 
			// numMinExchangeTimestep
			// 
			resources.ApplyResources(this.numMinExchangeTimestep, "numMinExchangeTimestep");
			this.numMinExchangeTimestep.Max = double.MaxValue;
			this.numMinExchangeTimestep.Min = double.MinValue;
			this.numMinExchangeTimestep.Name = "numMinExchangeTimestep";
			this.numMinExchangeTimestep.Precision = -1;
			this.toolTip.SetToolTip(this.numMinExchangeTimestep, resources.GetString("numMinExchangeTimestep.ToolTip"));
			this.numMinExchangeTimestep.Value = null;
			// 
			// lblTimeStep
			// 
			resources.ApplyResources(this.lblTimeStep, "lblTimeStep");
			this.lblTimeStep.Name = "lblTimeStep";
			this.toolTip.SetToolTip(this.lblTimeStep, resources.GetString("lblTimeStep.ToolTip"));
			// 
			// numMaxExchangeTimestep
			// 
			resources.ApplyResources(this.numMaxExchangeTimestep, "numMaxExchangeTimestep");
			this.numMaxExchangeTimestep.Max = double.MaxValue;
			this.numMaxExchangeTimestep.Min = double.MinValue;
			this.numMaxExchangeTimestep.Name = "numMaxExchangeTimestep";
			this.numMaxExchangeTimestep.Precision = -1;
			this.toolTip.SetToolTip(this.numMaxExchangeTimestep, resources.GetString("numMaxExchangeTimestep.ToolTip"));
			this.numMaxExchangeTimestep.Value = null;
			// 
			// textBoxName
			// 
			resources.ApplyResources(this.textBoxName, "textBoxName");
			this.textBoxName.Editable = false;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.ReadOnly = true;
			this.toolTip.SetToolTip(this.textBoxName, resources.GetString("textBoxName.ToolTip"));
			this.textBoxName.Value = "";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.toolTip.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			// 
			// buttonSimulation
			// 
			resources.ApplyResources(this.buttonSimulation, "buttonSimulation");
			this.buttonSimulation.Name = "buttonSimulation";
			this.toolTip.SetToolTip(this.buttonSimulation, resources.GetString("buttonSimulation.ToolTip"));
			this.buttonSimulation.UseVisualStyleBackColor = true;
			this.buttonSimulation.Click += new System.EventHandler(this.ButtonSimulationClick);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			// 
			// txtResultDirectory
			// 
			resources.ApplyResources(this.txtResultDirectory, "txtResultDirectory");
			this.txtResultDirectory.Name = "txtResultDirectory";
			this.toolTip.SetToolTip(this.txtResultDirectory, resources.GetString("txtResultDirectory.ToolTip"));
			// 
			// He7Simulation2DControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pnlListToolbar);
			this.Controls.Add(this.lbItems);
			this.Name = "He7Simulation2DControl";
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.pnlListToolbar.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxExtran.ResumeLayout(false);
			this.groupBoxExtran.PerformLayout();
			this.panelStart2DSimulationLater.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel pnlListToolbar;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListBox lbItems;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtResultDirectory;
		private System.Windows.Forms.Label labelExtranParameterSet;
		private System.Windows.Forms.DateTimePicker dtSimulationStart;
		private FOG.Common.FOGTextControl textBoxName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonSimulation;
		private FOG.Common.FogNumericControl numMinExchangeTimestep;
		private System.Windows.Forms.Label lblTimeStep;
		private FOG.Common.FogNumericControl numMaxExchangeTimestep;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtComment;
		private FOG.Common.Controls.FogIdEnumerationComboBox cmbExtranParameterSet;
		private System.Windows.Forms.CheckBox chkStart2DLater;
		private System.Windows.Forms.Button btnTakeStartFromExtran;
		private System.Windows.Forms.Panel panelStart2DSimulationLater;
		private System.Windows.Forms.Label label6;
		private FOG.Common.FOGTextControl txtHystemParameterSet;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.DateTimePicker dtExtranSimulationEnd;
		private System.Windows.Forms.DateTimePicker dtExtranSimulationStart;
		private System.Windows.Forms.GroupBox groupBoxExtran;
		private System.Windows.Forms.ToolTip toolTip;
		private CalveNia.HE7Flooding2D.CommonControls.Fog2DItemSelectionContol cmbModelName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtOutputTimestep;
		private System.Windows.Forms.CheckBox chkOutputTimestepsActive;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnCopy;
	}
}
