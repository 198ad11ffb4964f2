namespace FOG.Project {
	partial class NewProjectDialog {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProjectDialog));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSelectCityPath = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.grbEngine = new System.Windows.Forms.GroupBox();
			this.flpAvailableEngines = new System.Windows.Forms.FlowLayoutPanel();
			this.lblFullPath = new System.Windows.Forms.Label();
			this.txtFullPath = new System.Windows.Forms.TextBox();
			this.txtProjectName = new System.Windows.Forms.TextBox();
			this.btnAddCity = new System.Windows.Forms.Button();
			this.btnAddModel = new System.Windows.Forms.Button();
			this.lblCity = new System.Windows.Forms.Label();
			this.lblModel = new System.Windows.Forms.Label();
			this.cmbCities = new System.Windows.Forms.ComboBox();
			this.cmbModels = new System.Windows.Forms.ComboBox();
			this.chbIsWorkspaceMode = new System.Windows.Forms.CheckBox();
			this.grbWorkspace = new System.Windows.Forms.GroupBox();
			this.chbAddTimeStamp = new System.Windows.Forms.CheckBox();
			this.grbProject = new System.Windows.Forms.GroupBox();
			this.lblProjectName = new System.Windows.Forms.Label();
			this.grbCoordinateSystems = new System.Windows.Forms.GroupBox();
			this.lblMapCoordinateSystem = new System.Windows.Forms.Label();
			this.txtMapCoordSys = new FOG.Common.FOGTextControl(this.components);
			this.btnSelectMapCoordSys = new System.Windows.Forms.Button();
			this.lblDistanceCoordinateSystem = new System.Windows.Forms.Label();
			this.txtDistanceCoordSys = new FOG.Common.FOGTextControl(this.components);
			this.btnSelectDistanceCoordSys = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnHelp = new System.Windows.Forms.Button();
			this.grbEngine.SuspendLayout();
			this.grbWorkspace.SuspendLayout();
			this.grbProject.SuspendLayout();
			this.grbCoordinateSystems.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSelectCityPath
			// 
			resources.ApplyResources(this.btnSelectCityPath, "btnSelectCityPath");
			this.btnSelectCityPath.ImageList = this.imageList1;
			this.btnSelectCityPath.Name = "btnSelectCityPath";
			this.btnSelectCityPath.Click += new System.EventHandler(this.btnSelectCityPath_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folder_add.png");
			this.imageList1.Images.SetKeyName(1, "folder_explore.png");
			this.imageList1.Images.SetKeyName(2, "folder.png");
			this.imageList1.Images.SetKeyName(3, "plus.png");
			this.imageList1.Images.SetKeyName(4, "globe.png");
			this.imageList1.Images.SetKeyName(5, "plus.bmp");
			this.imageList1.Images.SetKeyName(6, "Folder_1.png");
			// 
			// grbEngine
			// 
			this.grbEngine.Controls.Add(this.flpAvailableEngines);
			resources.ApplyResources(this.grbEngine, "grbEngine");
			this.grbEngine.Name = "grbEngine";
			this.grbEngine.TabStop = false;
			// 
			// flpAvailableEngines
			// 
			resources.ApplyResources(this.flpAvailableEngines, "flpAvailableEngines");
			this.flpAvailableEngines.Name = "flpAvailableEngines";
			// 
			// lblFullPath
			// 
			resources.ApplyResources(this.lblFullPath, "lblFullPath");
			this.lblFullPath.Name = "lblFullPath";
			// 
			// txtFullPath
			// 
			resources.ApplyResources(this.txtFullPath, "txtFullPath");
			this.txtFullPath.Name = "txtFullPath";
			this.txtFullPath.ReadOnly = true;
			// 
			// txtProjectName
			// 
			resources.ApplyResources(this.txtProjectName, "txtProjectName");
			this.txtProjectName.Name = "txtProjectName";
			// 
			// btnAddCity
			// 
			resources.ApplyResources(this.btnAddCity, "btnAddCity");
			this.btnAddCity.ImageList = this.imageList1;
			this.btnAddCity.Name = "btnAddCity";
			this.btnAddCity.Click += new System.EventHandler(this.btnAddCity_Click);
			// 
			// btnAddModel
			// 
			resources.ApplyResources(this.btnAddModel, "btnAddModel");
			this.btnAddModel.ImageList = this.imageList1;
			this.btnAddModel.Name = "btnAddModel";
			this.btnAddModel.Click += new System.EventHandler(this.btnAddModel_Click);
			// 
			// lblCity
			// 
			this.lblCity.AutoEllipsis = true;
			resources.ApplyResources(this.lblCity, "lblCity");
			this.lblCity.Name = "lblCity";
			// 
			// lblModel
			// 
			this.lblModel.AutoEllipsis = true;
			resources.ApplyResources(this.lblModel, "lblModel");
			this.lblModel.Name = "lblModel";
			// 
			// cmbCities
			// 
			resources.ApplyResources(this.cmbCities, "cmbCities");
			this.cmbCities.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCities.Name = "cmbCities";
			// 
			// cmbModels
			// 
			resources.ApplyResources(this.cmbModels, "cmbModels");
			this.cmbModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbModels.Name = "cmbModels";
			// 
			// chbIsWorkspaceMode
			// 
			resources.ApplyResources(this.chbIsWorkspaceMode, "chbIsWorkspaceMode");
			this.chbIsWorkspaceMode.Name = "chbIsWorkspaceMode";
			// 
			// grbWorkspace
			// 
			this.grbWorkspace.Controls.Add(this.cmbCities);
			this.grbWorkspace.Controls.Add(this.cmbModels);
			this.grbWorkspace.Controls.Add(this.lblCity);
			this.grbWorkspace.Controls.Add(this.btnAddCity);
			this.grbWorkspace.Controls.Add(this.lblModel);
			this.grbWorkspace.Controls.Add(this.btnAddModel);
			resources.ApplyResources(this.grbWorkspace, "grbWorkspace");
			this.grbWorkspace.Name = "grbWorkspace";
			this.grbWorkspace.TabStop = false;
			// 
			// chbAddTimeStamp
			// 
			resources.ApplyResources(this.chbAddTimeStamp, "chbAddTimeStamp");
			this.chbAddTimeStamp.Checked = true;
			this.chbAddTimeStamp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbAddTimeStamp.Name = "chbAddTimeStamp";
			this.chbAddTimeStamp.UseVisualStyleBackColor = true;
			// 
			// grbProject
			// 
			resources.ApplyResources(this.grbProject, "grbProject");
			this.grbProject.Controls.Add(this.lblProjectName);
			this.grbProject.Controls.Add(this.txtProjectName);
			this.grbProject.Controls.Add(this.btnSelectCityPath);
			this.grbProject.Controls.Add(this.chbAddTimeStamp);
			this.grbProject.Controls.Add(this.lblFullPath);
			this.grbProject.Controls.Add(this.txtFullPath);
			this.grbProject.Name = "grbProject";
			this.grbProject.TabStop = false;
			// 
			// lblProjectName
			// 
			resources.ApplyResources(this.lblProjectName, "lblProjectName");
			this.lblProjectName.Name = "lblProjectName";
			// 
			// grbCoordinateSystems
			// 
			resources.ApplyResources(this.grbCoordinateSystems, "grbCoordinateSystems");
			this.grbCoordinateSystems.Controls.Add(this.lblMapCoordinateSystem);
			this.grbCoordinateSystems.Controls.Add(this.txtMapCoordSys);
			this.grbCoordinateSystems.Controls.Add(this.btnSelectMapCoordSys);
			this.grbCoordinateSystems.Controls.Add(this.lblDistanceCoordinateSystem);
			this.grbCoordinateSystems.Controls.Add(this.txtDistanceCoordSys);
			this.grbCoordinateSystems.Controls.Add(this.btnSelectDistanceCoordSys);
			this.grbCoordinateSystems.Name = "grbCoordinateSystems";
			this.grbCoordinateSystems.TabStop = false;
			// 
			// lblMapCoordinateSystem
			// 
			resources.ApplyResources(this.lblMapCoordinateSystem, "lblMapCoordinateSystem");
			this.lblMapCoordinateSystem.Name = "lblMapCoordinateSystem";
			// 
			// txtMapCoordSys
			// 
			resources.ApplyResources(this.txtMapCoordSys, "txtMapCoordSys");
			this.txtMapCoordSys.Editable = false;
			((System.Windows.Forms.Control)this.txtMapCoordSys).Name = "txtMapCoordSys";
			((System.Windows.Forms.TextBoxBase)this.txtMapCoordSys).ReadOnly = true;
			this.txtMapCoordSys.Value = "";
			// 
			// btnSelectMapCoordSys
			// 
			resources.ApplyResources(this.btnSelectMapCoordSys, "btnSelectMapCoordSys");
			this.btnSelectMapCoordSys.ImageList = this.imageList1;
			this.btnSelectMapCoordSys.Name = "btnSelectMapCoordSys";
			this.btnSelectMapCoordSys.Click += new System.EventHandler(this.btnSelectMapCoordSys_Click);
			// 
			// lblDistanceCoordinateSystem
			// 
			resources.ApplyResources(this.lblDistanceCoordinateSystem, "lblDistanceCoordinateSystem");
			this.lblDistanceCoordinateSystem.Name = "lblDistanceCoordinateSystem";
			// 
			// txtDistanceCoordSys
			// 
			resources.ApplyResources(this.txtDistanceCoordSys, "txtDistanceCoordSys");
			this.txtDistanceCoordSys.Editable = false;
			((System.Windows.Forms.Control)this.txtDistanceCoordSys).Name = "txtDistanceCoordSys";
			((System.Windows.Forms.TextBoxBase)this.txtDistanceCoordSys).ReadOnly = true;
			this.txtDistanceCoordSys.Value = "";
			// 
			// btnSelectDistanceCoordSys
			// 
			resources.ApplyResources(this.btnSelectDistanceCoordSys, "btnSelectDistanceCoordSys");
			this.btnSelectDistanceCoordSys.ImageList = this.imageList1;
			this.btnSelectDistanceCoordSys.Name = "btnSelectDistanceCoordSys";
			this.btnSelectDistanceCoordSys.Click += new System.EventHandler(this.btnSelectDistanceCoordSys_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// NewProjectDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.chbIsWorkspaceMode);
			this.Controls.Add(this.grbWorkspace);
			this.Controls.Add(this.grbEngine);
			this.Controls.Add(this.grbProject);
			this.Controls.Add(this.grbCoordinateSystems);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewProjectDialog";
			this.grbEngine.ResumeLayout(false);
			this.grbWorkspace.ResumeLayout(false);
			this.grbWorkspace.PerformLayout();
			this.grbProject.ResumeLayout(false);
			this.grbProject.PerformLayout();
			this.grbCoordinateSystems.ResumeLayout(false);
			this.grbCoordinateSystems.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grbWorkspace;
		private System.Windows.Forms.CheckBox chbAddTimeStamp;
		private System.Windows.Forms.GroupBox grbProject;
		private System.Windows.Forms.GroupBox grbCoordinateSystems;
		private System.Windows.Forms.Button btnSelectMapCoordSys;
		private FOG.Common.FOGTextControl txtMapCoordSys;
		private System.Windows.Forms.Button btnSelectCityPath;
		private System.Windows.Forms.GroupBox grbEngine;
		private System.Windows.Forms.Label lblFullPath;
		private System.Windows.Forms.TextBox txtFullPath;
		private System.Windows.Forms.TextBox txtProjectName;
		private System.Windows.Forms.Button btnAddCity;
		private System.Windows.Forms.Button btnAddModel;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.Label lblModel;
		private System.Windows.Forms.ComboBox cmbCities;
		private System.Windows.Forms.ComboBox cmbModels;
		private System.Windows.Forms.CheckBox chbIsWorkspaceMode;
		private System.Windows.Forms.Button btnSelectDistanceCoordSys;
		private FOG.Common.FOGTextControl txtDistanceCoordSys;
		private System.Windows.Forms.Label lblMapCoordinateSystem;
		private System.Windows.Forms.Label lblDistanceCoordinateSystem;
		private System.Windows.Forms.Label lblProjectName;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.FlowLayoutPanel flpAvailableEngines;
		private System.Windows.Forms.Button btnHelp;
	}
}
