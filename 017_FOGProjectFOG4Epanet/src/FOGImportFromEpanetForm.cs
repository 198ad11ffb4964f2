/*
 * Dialog that collects an EPANET .inp file path and the spatial reference to import it with; the
 * caller reads both back through FileName and SpatialReference after the form closes. The
 * reference starts as the project's calculation reference and can be replaced through the
 * application's picker. OK is enabled only while both text boxes hold text. On OK the path is
 * normalised and must name an existing file, and if the chosen reference's factory code differs
 * from the focus map's, the user is asked whether to switch the map, where Cancel keeps the dialog
 * open.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    internal class FOGImportFromEpanetForm : StandardApplicationDialog
    {
        private ApplicationContext m_appContext;
        private ISpatialReference m_spatRef;
        private ICalveNia m_project;
        private IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private Label lblFileName;
        private TextBox txtBFileName;
        private Button btnOpenFile;
        private Label lblCoordSystem;
        private TextBox txtCoordSystem;
        private Button btnChangeCoordSystem;

        public FOGImportFromEpanetForm(ICalveNia project)
        {
            InitializeComponent();
            // With a null project the reference, application context and coordinate text stay
            // unset, so the check in txtBFileName_TextChanged never enables OK.
            if (project != null)
            {
                m_spatRef = project.Structure.CalculationSpatialReference;
                txtCoordSystem.Text = m_spatRef.Name;
                m_appContext = new ApplicationContext(project.ConfigurationManager.Application);
                m_project = project;
            }
        }

        public string FileName
        {
            get { return txtBFileName.Text; }
        }

        public ISpatialReference SpatialReference
        {
            get { return m_spatRef; }
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.CheckFileExists = true;
                ofd.DefaultExt = "inp";
                ofd.DereferenceLinks = true;
                ofd.Filter = string.Format("NET files (*.{0})|*.{0}", "inp");
                ofd.Multiselect = false;
                ofd.ValidateNames = true;
                ofd.ShowHelp = false;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the file name box is filled here; its TextChanged handler then updates
                    // the OK button.
                    this.txtBFileName.Text = ofd.FileName;
                }
            }
        }

        private void btnChangeCoordSystem_Click(object sender, EventArgs e)
        {
            // On a null result from the picker the previous reference and its displayed name are
            // kept.
            ISpatialReference spRef = this.m_appContext.SelectSpatialReference(this.m_spatRef, false, false, false, true);
            if (spRef != null)
            {
                txtCoordSystem.Text = spRef.Name;
                this.m_spatRef = spRef;
            }
            // The coordinate box has no TextChanged handler, so the enable check is run by hand
            // after it may have changed.
            txtBFileName_TextChanged(this.txtBFileName, EventArgs.Empty);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The typed text is checked for invalid characters before Path.GetFullPath, which
            // throws on them.
            string fileName = this.txtBFileName.Text;
            // Stays true unless every check passes; for example, a typed name "pipes" becomes a
            // full path ending in "pipes.inp" and is accepted only if that file exists.
            bool mustInvalid = true;
            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) < 0)
            {
                fileName = Path.GetFullPath(fileName);
                string realFileName = Path.GetFileName(fileName);
                // Only the name part is checked here, before the default extension is added.
                if (FileSystemContext.Default.IsFileNameValid(realFileName))
                {
                    mustInvalid = false;
                    if (!Path.HasExtension(fileName))
                    {
                        fileName = Path.ChangeExtension(fileName, "inp");
                    }
                    if (!File.Exists(fileName))
                    {
                        mustInvalid = true;
                    }
                }
            }
            if (mustInvalid)
            {
                // btnOk's DialogResult is OK, so setting None stops the form from closing and
                // sends the user back to the name box.
                this.DialogResult = DialogResult.None;
                this.txtBFileName.Focus();
                this.txtBFileName.SelectAll();
                return;
            }
            // Writing the normalised path back makes FileName return it to the caller.
            this.txtBFileName.Text = fileName;
            // The prompt appears only when the factory codes differ; with no chosen reference the
            // map is left alone.
            if (this.m_spatRef != null &&
                this.m_appContext.FocusMap.SpatialReference.FactoryCode != this.m_spatRef.FactoryCode)
            {
                // When the project workspace is in an edit session, the question also says the
                // session will be stopped with changes saved, and Yes does that before the map is
                // touched.
                bool stopped = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);
                string message = Properties.Resources.MESSAGE_COORDINATE_SYSTEMS_DIFFER_CHANGE_QUESTION;
                if (stopped)
                {
                    message += string.Format("{0}{0}({1})", Environment.NewLine, Properties.Resources.MESSAGE_STOP_EDIT_SESSION_SAVE_CHANGES);
                }
                DialogResult result = CommonUtils.ShowMessage(this, message,
                    Properties.Resources.MESSAGE_CHANGING_OF_COORDINATE_SYSTEM, MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (stopped)
                    {
                        this.m_appContext.StopEditing(this.m_project.Structure.Workspace, true);                      
                    }
                    IMap map = this.m_appContext.FocusMap;
                    // A locked map reference is left unchanged, yet the dialog still closes with
                    // OK.
                    if (!map.SpatialReferenceLocked)
                    {
                        map.SpatialReference = this.m_spatRef;
                        map.DistanceUnits = esriUnits.esriMeters;
                        // For an unknown coordinate system the map units come from the manhole
                        // element's reference; if that is unknown too, meters are used and the map
                        // reference is locked.
                        if (this.m_spatRef is IUnknownCoordinateSystem)
                        {
                            IFogElement element = this.m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                            if (element.ESRISpatialReference is IGeographicCoordinateSystem)
                            {
                                map.MapUnits = esriUnits.esriDecimalDegrees;
                            }
                            else if (element.ESRISpatialReference is IProjectedCoordinateSystem)
                            {
                                map.MapUnits = esriUnits.esriMeters;
                            }
                            else if (element.ESRISpatialReference is IUnknownCoordinateSystem)
                            {
                                map.MapUnits = esriUnits.esriMeters;
                                map.SpatialReferenceLocked = true;
                            }
                        }
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    // Cancel keeps the dialog open; No falls through, so the dialog closes with OK
                    // and the map is left unchanged.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
        }

        private void txtBFileName_TextChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = !string.IsNullOrEmpty(txtBFileName.Text) && !string.IsNullOrEmpty(txtCoordSystem.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGImportFromEpanetForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtBFileName = new System.Windows.Forms.TextBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.lblCoordSystem = new System.Windows.Forms.Label();
            this.txtCoordSystem = new System.Windows.Forms.TextBox();
            this.btnChangeCoordSystem = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // txtBFileName
            // 
            resources.ApplyResources(this.txtBFileName, "txtBFileName");
            this.txtBFileName.Name = "txtBFileName";
            this.txtBFileName.TextChanged += new System.EventHandler(this.txtBFileName_TextChanged);
            // 
            // btnOpenFile
            // 
            resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // lblCoordSystem
            // 
            resources.ApplyResources(this.lblCoordSystem, "lblCoordSystem");
            this.lblCoordSystem.Name = "lblCoordSystem";
            // 
            // txtCoordSystem
            // 
            resources.ApplyResources(this.txtCoordSystem, "txtCoordSystem");
            this.txtCoordSystem.Name = "txtCoordSystem";
            this.txtCoordSystem.ReadOnly = true;
            // 
            // btnChangeCoordSystem
            // 
            resources.ApplyResources(this.btnChangeCoordSystem, "btnChangeCoordSystem");
            this.btnChangeCoordSystem.Name = "btnChangeCoordSystem";
            this.btnChangeCoordSystem.UseVisualStyleBackColor = true;
            this.btnChangeCoordSystem.Click += new System.EventHandler(this.btnChangeCoordSystem_Click);
            // 
            // FOGImportFromEpanetForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txtCoordSystem);
            this.Controls.Add(this.lblCoordSystem);
            this.Controls.Add(this.btnChangeCoordSystem);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.txtBFileName);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FOGImportFromEpanetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
