/*
 * Collects the settings for a new project: an engine, a target folder, a project name and two
 * spatial references (one for the map, one for distances). The target folder is either a city and
 * model-group folder inside a workspace or a freely chosen folder. OnLoad adds one radio button
 * per available engine, sets a default map reference and restores the user's saved settings, and
 * only then wires the change handlers and runs txtProjectName_TextChanged once. Most later events
 * pass through txtProjectName_TextChanged, which checks the name, rebuilds the full path through
 * UpdateModelFullPathEditBox and recomputes whether OK is enabled. OnClosed either confirms the
 * directories created through m_fileSystem and saves the settings, or undoes them.
 */
using System.IO;
#region Using Directives
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using FOG.Common;
using FOG.Project.ProjectManagement;
using ESRI.ArcGIS.Geometry;
using System.Globalization;
using FOG.Interfaces;
using FOG.Common.Properties;
using System.ComponentModel;
#endregion

namespace FOG.Project {
	internal partial class NewProjectDialog : StandardApplicationDialog {
		#region Constructors

		/// <summary>
		/// Taken once at construction, so every rebuild of the full path appends the same suffix:
		/// an underscore followed by 14 digits.
		/// </summary>
		DateTime m_timeStamp = DateTime.Now;
		/// <summary>
		/// DIALOG_TASK_NAME is the section passed to every per-user GetValue and SetValue call; the
		/// other constants are the keys inside that section.
		/// </summary>
		const string DIALOG_TASK_NAME = "NewProjectDialog";
		const string ADD_TIME_STAMP_PROPERTY = "AddTimeStamp";
		const string ENGINE_TYPE_PROPERTY = "EngineType";
		const string CITY_PROPERTY = "City";
		const string MODEL_GROUP_PROPERTY = "Model Group";
		const string MODEL_PATH_PROPERTY = "Model FullPath";
		const string PROJECT_SPATIAL_REFERENCE_CODE = "ProjectSpatialReferenceCode";
		const string DISTANCE_SPATIAL_REFERENCE_CODE = "DistanceSpatialReferenceCode";

		public NewProjectDialog(FOG.Interfaces.IFOGFileSystem fileSystem, DirectoryInfo workspaceDir, bool isWorkspace) {
			this.InitializeComponent();

			// The binding keeps the workspace group enabled only while the workspace checkbox is
			// checked.
			this.grbWorkspace.DataBindings.Add("Enabled", this.chbIsWorkspaceMode, "Checked");

			this.m_fileSystem = fileSystem;
			this.m_configManager = fileSystem.ConfigurationManager;
			this.m_defaultWorkspaceDir = workspaceDir;
			this.m_isWorkspaceMode = isWorkspace;

			this.NewProjectParameters = new FogNewProjectParameters();
			this.DialogHelpCode = FogHelpCodes.CalveNiaH_NewProjectDialog;
			
			// Both groups and the checkbox are hidden, and the form shrinks by the two group
			// heights. The hidden controls are still filled and read, so the engine and the city
			// and model selections stay in effect.
			this.grbEngine.Hide();
			this.grbWorkspace.Hide();
			chbIsWorkspaceMode.Hide();
			this.Height -= (grbEngine.Height + grbWorkspace.Height);
		}

		/// <summary>
		/// Filled step by step by the spatial-reference setters and completed in OnClosed when the
		/// result is OK.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public FogNewProjectParameters NewProjectParameters {
			get;
			private set;
		}

		private ProjectTypes SelectedEngineTypeInternal {
			get {
				// Returns the Tag of the checked engine button. (ProjectTypes)(-1) acts as the "no
				// engine" value when no button is checked or no buttons exist.
				var res =
					flpAvailableEngines.Controls
					.OfType<RadioButton>()
					.Where(rb => rb.Checked)
					.Select(rb => (ProjectTypes)rb.Tag)
					.DefaultIfEmpty((ProjectTypes)(-1))
					.First();
				return res;
			}
			set {
				var allRBs = flpAvailableEngines.Controls.OfType<RadioButton>();
				// Passing the "no engine" value unchecks every button. A type with no matching
				// button leaves the current selection unchanged. Checking a button raises its
				// CheckedChanged event, which runs ProjectTypeChanged.
				if (value == (ProjectTypes)(-1)) {
					foreach (var rb in allRBs) {
						rb.Checked = false;
					}
				} else {
					var item =
						allRBs
						.Where(rb => (ProjectTypes)rb.Tag == value)
						.FirstOrDefault()
						;
					if (item != null) {
						item.Checked = true;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Needs m_workspaceDir, which OnLoad sets only in workspace mode.
		/// </summary>
		void ReloadCityComboBox(string selectedItemText) {
			this.cmbCities.Items.Clear();

			DirectoryInfo[] cities = this.m_fileSystem.GetAllCityFolders(this.m_workspaceDir.FullName);
			if (cities != null) {
				FillDropDown(this.cmbCities, cities);
				if (this.cmbCities.Items.Count > 0) {
					if (!string.IsNullOrEmpty(selectedItemText)) {
						// FindStringExact returns -1 when nothing matches, which clears the
						// selection; the next check then falls back to the first city.
						this.cmbCities.SelectedIndex = this.cmbCities.FindStringExact(selectedItemText);
					}
					if (this.cmbCities.SelectedIndex < 0) {
						this.cmbCities.SelectedIndex = 0;
					}
				}
			}
			// The city list and the add-model button are enabled only while a city is selected,
			// because a new model group is created inside that city.
			this.cmbCities.Enabled = this.btnAddModel.Enabled = (this.cmbCities.SelectedIndex > -1);
		}

		/// <summary>
		/// Lists the model-group folders of the selected city and uses the same selection rule as
		/// ReloadCityComboBox: an exact text match if there is one, otherwise the first item.
		/// </summary>
		void ReloadModelGroupComboBox(string selectedItemText) {
			this.cmbModels.Items.Clear();
			DirectoryInfo selectedCity = (DirectoryInfo)this.cmbCities.SelectedItem;

			DirectoryInfo[] modelCatalogues = this.m_fileSystem.GetAllModelCatalogueFolders(selectedCity);
			if (modelCatalogues != null) {
				FillDropDown(this.cmbModels, modelCatalogues);
				if (this.cmbModels.Items.Count > 0) {
					if (!string.IsNullOrEmpty(selectedItemText)) {
						this.cmbModels.SelectedIndex = this.cmbModels.FindStringExact(selectedItemText);
					}
					if (this.cmbModels.SelectedIndex < 0) {
						this.cmbModels.SelectedIndex = 0;
					}
				}
			}
			this.cmbModels.Enabled = (this.cmbModels.SelectedIndex > -1);
		}
		/// <summary>
		/// Adds the directories as items, which display their ToString text, and widens the
		/// drop-down to fit the widest measured text. It never narrows it. For example, with a
		/// width of 121, a widest item of 180 and 12 items against MaxDropDownItems 8, the new
		/// width is 180 plus the vertical scrollbar width.
		/// </summary>
		static void FillDropDown(ComboBox cmb, DirectoryInfo[] direcroties) {
			if (direcroties != null) {
				cmb.BeginUpdate();
				using (var g = cmb.CreateGraphics()) {
					int width = cmb.DropDownWidth;
					int size;
					foreach (DirectoryInfo directory in direcroties) {
						size = Size.Truncate(g.MeasureString(directory.ToString(), cmb.Font)).Width;
						width = Math.Max(width, size);
						cmb.Items.Add(directory);
					}
					if (cmb.Items.Count > cmb.MaxDropDownItems) {
						width += SystemInformation.VerticalScrollBarWidth;
					}
					if (width > cmb.DropDownWidth) {
						cmb.DropDownWidth = width;
					}
				}
				cmb.EndUpdate();
			}
		}

		/// <summary>
		/// Updates edit box by the value from the combo box
		/// </summary>
		void UpdateModelFullPathEditBox() {
			try {
				// When a model group is selected, the path is that folder combined with the name.
				// Otherwise workspace mode uses the bare name, and standalone mode combines the
				// chosen folder with the name, or uses the bare name if no folder was chosen.
				DirectoryInfo selectedModel = (DirectoryInfo)this.cmbModels.SelectedItem;
				if (selectedModel == null) {
					if (this.chbIsWorkspaceMode.Checked) { 
						if (this.txtProjectName.TextLength > 0) {
							this.txtFullPath.Text = this.txtProjectName.Text;
						} else {
							this.txtFullPath.Clear();
						}
					} else if (this.m_standaloneProjectDir != null) {
						this.txtFullPath.Text = Path.Combine(this.m_standaloneProjectDir.FullName, this.txtProjectName.Text);
					} else if (this.txtProjectName.TextLength > 0) {
						this.txtFullPath.Text = this.txtProjectName.Text;
					} else {
						this.txtFullPath.Clear();
					}
				}
				else {
					this.txtFullPath.Text = Path.Combine(selectedModel.FullName, this.txtProjectName.Text);
				}

				// An empty name with a non-empty path gets a separator first, so the suffix
				// becomes its own segment. For example, "D:\Models" becomes "D:\Models\_" followed
				// by the digits, while the name "City" gives "D:\Models\City_" followed by the
				// digits.
				if (this.chbAddTimeStamp.Checked) {
					if(this.txtProjectName.TextLength == 0 && this.txtFullPath.TextLength > 0) {
						this.txtFullPath.Text += Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
					}
					this.txtFullPath.Text += m_timeStamp.ToString("_yyyyMMddHHmmss");
				}
			} catch (Exception) {
				// Any failure while building the path leaves the path empty.
				this.txtFullPath.Clear();
			}

			UpdateOKButtonState();
		}

		void UpdateOKButtonState() {
			// OK needs an engine, no path error and a non-empty name. Workspace mode also needs a
			// city and a model group; standalone mode needs a chosen folder.
			if (this.SelectedEngineTypeInternal != (ProjectTypes)(-1) && !this.m_isModelPathWrong 
				&&  this.txtProjectName.TextLength > 0) 
			{
				if (this.chbIsWorkspaceMode.Checked) {
					btnOK.Enabled = (cmbCities.SelectedItem != null && cmbModels.SelectedItem != null);
				} else {
					btnOK.Enabled = (this.m_standaloneProjectDir != null);
				}
			}
			else {
				this.btnOK.Enabled = false;
			}
		}

		void InitDistanceSpatialReferenceByDefault() {
			ISpatialReference dsr;
			// Uses the default distance code of the selected engine's configuration. When there is
			// no configuration, it falls back to the named UTM zone constant. The setter may still
			// reject the result.
			var engine = m_configManager.GetProjectTypeConfiguration(this.SelectedEngineTypeInternal);
			if (engine != null) {
				dsr = GeometryUtils.CreateSpatialReference(engine.DefaultDistanceSpatialReferenceCode);
			}
			else {
				dsr = GeometryUtils.CreateSpatialReference((int)esriSRProjCSType.esriSRProjCS_WGS1984UTM_33N);
			}
			SetDistanceSpatialReference(dsr);
		}

		void InitMapSpatialReferenceByDefault() {
			ISpatialReference msr;
			// Chooses the map reference the same way as InitDistanceSpatialReferenceByDefault.
			var engine = m_configManager.GetProjectTypeConfiguration(this.SelectedEngineTypeInternal);
			if (engine != null) {
				msr = GeometryUtils.CreateSpatialReference(engine.DefaultMapSpatialReferenceCode);
			} else {
				msr = GeometryUtils.CreateSpatialReference((int)esriSRProjCSType.esriSRProjCS_WGS1984UTM_33N);
			}
			SetMapSpatialReference(msr);
		}

		void SetMapSpatialReference(ISpatialReference mapSpatialReference) {
			// A null reference, for example from a cancelled picker, leaves everything unchanged.
			if(mapSpatialReference == null) {
				return;
			}

			this.NewProjectParameters.SpatialReference = mapSpatialReference;
			this.txtMapCoordSys.Value = mapSpatialReference.Name;

			// re-init distance coordinate system by project SR this if possible
			if (CanUseProjectSpatialReferenceForDistances(mapSpatialReference)) {
				SetDistanceSpatialReference(mapSpatialReference);
				this.btnSelectDistanceCoordSys.Enabled = false;
			} else {
				this.btnSelectDistanceCoordSys.Enabled = true;
			}
		}

		private bool CanUseProjectSpatialReferenceForDistances(ISpatialReference projectSpatialReference) {
			// Returns true only for unknown or projected systems.
			return ((projectSpatialReference is IUnknownCoordinateSystem) || (projectSpatialReference is IProjectedCoordinateSystem));
		}

		void SetDistanceSpatialReference(ISpatialReference distanceSR) {
			if(distanceSR == null) {
				return;
			}
			// A geographic system is refused with a warning, and the stored distance reference and
			// its text stay as they were.
			if(distanceSR is IGeographicCoordinateSystem) {
				CommonUtils.ShowMessage(this, Resources.CANT_USE_GEOGRAPHIC_CS_FOR_CALC, Resources.CREATE_NEW_PROJECT,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.NewProjectParameters.DistanceSpatialReference = distanceSR;
			this.txtDistanceCoordSys.Value = distanceSR.Name;
			// An unknown distance system forces the map reference to the same system. For example,
			// with map P and distance U: U is stored, SetMapSpatialReference(U) stores U as the
			// map and calls back here, U is seen as already the map, and the picker ends up
			// disabled.
			if((distanceSR is IUnknownCoordinateSystem) && !(this.NewProjectParameters.SpatialReference is IUnknownCoordinateSystem)) {
				SetMapSpatialReference(distanceSR);
				btnSelectDistanceCoordSys.Enabled = false;
			} else {
				btnSelectDistanceCoordSys.Enabled = true;
			}
		}

		#region Event Handlers
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Workspace mode requires the default workspace folder to exist; otherwise a
			// FOGException escapes from OnLoad.
			if(this.m_isWorkspaceMode) {
				try {
					if(m_defaultWorkspaceDir != null && m_defaultWorkspaceDir.Exists) {
						this.m_workspaceDir = new DirectoryInfo(this.m_defaultWorkspaceDir.FullName);
					} else {
						throw new FOGException(Resources.MISSING_WORKSPACE_FOLDER, null, true);
					}
				} catch(FOGException) {
					throw;
				} catch(Exception exception) {
					if(m_workspaceDir != null) {
						throw new FOGException(string.Format(Resources.INVALID_WORKSPACE_FOLDER_TEMPLATE, this.m_workspaceDir.FullName), exception, true);
					}
				}
			}
			
			this.flpAvailableEngines.SuspendLayout();
			// The Tag of each button holds the engine type that SelectedEngineTypeInternal reads
			// back.
			foreach(ICalveNiaTypeConfiguration engine in m_configManager.AvailableProjectTypeConfigurations) {
				var projectTypeName = engine.Name;
				var projectType = engine.ProjectType;
				if(this.m_configManager.IsProjectAvailable(projectType)) {
					{
						var rb = new RadioButton() {
							Margin = new Padding(3, 0, 3, 0),
							TabStop = true,
							Tag = projectType,
							Text = projectTypeName,
							UseVisualStyleBackColor = true
						};
						rb.CheckedChanged += ProjectTypeChanged;
						this.flpAvailableEngines.Controls.Add(rb);
					}
				}
			}
			this.flpAvailableEngines.ResumeLayout(false);
			this.flpAvailableEngines.PerformLayout();

			// Runs before any engine is checked. The stored settings may override it afterwards.
			this.InitMapSpatialReferenceByDefault();

			// The combo, checkbox and text handlers are wired only after the settings load, so its
			// changes don't cascade. The radio handler is already wired, though, so changing the
			// engine runs ProjectTypeChanged. The explicit call at the end does one full
			// validation.
			this.LoadDialogSettings();
			this.UpdateModelFullPathEditBox();

			this.cmbCities.SelectedIndexChanged += new EventHandler(this.cmbCities_SelectedIndexChanged);
			this.cmbModels.SelectedIndexChanged += new EventHandler(this.cmbModels_SelectedIndexChanged);
			this.chbAddTimeStamp.CheckedChanged += new EventHandler(this.chbAddTimeStamp_CheckedChanged);
			this.txtProjectName.TextChanged += new EventHandler(this.txtProjectName_TextChanged);
			this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
		}

		void LoadDialogSettings() {
			var currentUser = m_configManager.CurrentUser;
			// With no current user nothing is restored and the controls keep their designer
			// defaults.
			if(currentUser == null) {
				return;
			}
			this.chbIsWorkspaceMode.Checked = this.m_isWorkspaceMode;
			this.btnAddCity.Enabled = this.m_isWorkspaceMode;
			this.chbAddTimeStamp.Checked = currentUser.GetValue(DIALOG_TASK_NAME, ADD_TIME_STAMP_PROPERTY, true);

			// The default engine is the first available type, or the "no engine" value if there is
			// none. defRBType is its button, used only for focus.
			var defaultProjectType = m_configManager.AvailableProjectTypes.Where(projectType => (m_configManager.IsProjectAvailable(projectType))).DefaultIfEmpty((ProjectTypes)(-1)).First();
			var defRBType =
				flpAvailableEngines.Controls
				.OfType<RadioButton>()
				.Where(rb => ((ProjectTypes)rb.Tag) == defaultProjectType)
				.FirstOrDefault()
				;
			var projType = defaultProjectType;

			// A stored engine name is used only if it maps to a known, available type. For
			// example, a stored engine that is no longer available falls back to the default.
			var projectTypeName = currentUser.GetValue(DIALOG_TASK_NAME, ENGINE_TYPE_PROPERTY, string.Empty);
			if(!string.IsNullOrEmpty(projectTypeName)) {
				projType = m_configManager.GetProjectTypeByEngineName(projectTypeName);
				if(projType != (ProjectTypes)(-1)) {
					if(!m_configManager.IsProjectAvailable(projType)) {
						projType = defaultProjectType;
					}
				} else {
					projType = defaultProjectType;
				}
			}
			var projTypeConfiguration = m_configManager.GetProjectTypeConfiguration(projType);
			projectTypeName = projTypeConfiguration != null ? projTypeConfiguration.Name : string.Empty;

			// The project name starts as the engine name. m_modelNameChangedByUser stays false, so
			// later engine switches rename it.
			this.SelectedEngineTypeInternal = projType;
			this.txtProjectName.Text = projectTypeName;

			if(this.m_isWorkspaceMode) {
				this.btnSelectCityPath.Enabled = false;

				// City first: the model-group reload reads the city selected just before it.
				this.ReloadCityComboBox(currentUser.GetValue(DIALOG_TASK_NAME, CITY_PROPERTY, (string) null));
				this.ReloadModelGroupComboBox(currentUser.GetValue(DIALOG_TASK_NAME, MODEL_GROUP_PROPERTY, (string)null));

				if(this.SelectedEngineTypeInternal != (ProjectTypes)(-1)) {
					this.txtProjectName.Select();
					this.txtProjectName.Focus();
				} else if (defRBType != null) {
					defRBType.Focus();
				}

			} else {
				this.btnSelectCityPath.Enabled = true;

				try {
					// A stored standalone folder is restored only if it still exists; errors
					// reading it are ignored.
					string projectDirectory = currentUser.GetValue(DIALOG_TASK_NAME, MODEL_PATH_PROPERTY, "");
					if(Directory.Exists(projectDirectory)) {
						this.m_standaloneProjectDir = new DirectoryInfo(projectDirectory);
					}
				} catch(Exception) {
					// ignore properties' errors
				}
				if(this.m_standaloneProjectDir != null && !this.m_standaloneProjectDir.Exists) {
					this.m_standaloneProjectDir = null;
				}
				if(this.SelectedEngineTypeInternal != (ProjectTypes)(-1)) {
					// Focus goes to the folder button while the full path is empty, otherwise to
					// the name box.
					if(this.txtFullPath.TextLength == 0) {
						this.btnSelectCityPath.Select();
						this.btnSelectCityPath.Focus();
					} else {
						this.txtProjectName.Select();
						this.txtProjectName.Focus();
					}
				} else if (defRBType != null) {
					defRBType.Focus();
				}
			}
			// Runs last, so the stored references override the engine defaults set by
			// ProjectTypeChanged.
			LoadSpatialReferenceSettings();
		}

		void LoadSpatialReferenceSettings() {
			IFogUser currentUser = m_configManager.CurrentUser;
			if(currentUser == null) {
				return;
			}
			// -1 means nothing stored. If the restored map reference already set the distance
			// reference, the stored distance code is skipped. Otherwise it is applied, and a
			// geographic one is refused with a warning.
			int projSpatialRefCode = currentUser.GetValue(DIALOG_TASK_NAME, PROJECT_SPATIAL_REFERENCE_CODE, -1);
			int distanceSpatialRefCode = currentUser.GetValue(DIALOG_TASK_NAME, DISTANCE_SPATIAL_REFERENCE_CODE, -1);
			if(projSpatialRefCode >= 0) {
				var projSr = GeometryUtils.CreateSpatialReference(projSpatialRefCode);
				if(projSr != null) {
					this.SetMapSpatialReference(projSr);
					if(CanUseProjectSpatialReferenceForDistances(projSr)) {
						return;
					}
				}
			}
			if(distanceSpatialRefCode >= 0) {
				var distSr = GeometryUtils.CreateSpatialReference(distanceSpatialRefCode);
				if(distSr != null) {
					SetDistanceSpatialReference(distSr);
				}
			}
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
			// Cancel rolls back directories created while the dialog was open, such as new cities
			// or model groups.
			if(this.DialogResult == DialogResult.Cancel) {
				this.m_fileSystem.UndoDirectoryCreation();
			}
			if(this.DialogResult == DialogResult.OK) {
				// In standalone mode the combos are empty, so both names are empty strings.
				this.NewProjectParameters.CityDirName = this.cmbCities.SelectedItem is DirectoryInfo ? ((DirectoryInfo)this.cmbCities.SelectedItem).Name : string.Empty;
				this.NewProjectParameters.ModelCatalogueDirName = this.cmbModels.SelectedItem is DirectoryInfo ? ((DirectoryInfo)this.cmbModels.SelectedItem).Name : string.Empty;
				this.NewProjectParameters.ProjectType = this.SelectedEngineTypeInternal;

				// NewProjectDir is the parent of the returned database directory. On failure,
				// pending directories are undone and the result becomes Cancel, so the caller gets
				// no project.
				try {
					// creates new project directory
					this.NewProjectParameters.NewProjectDir = this.m_fileSystem.CreateNewModelDatabaseDirectory(this.txtFullPath.Text).Parent;
				} catch(Exception) {
					this.m_fileSystem.UndoDirectoryCreation();
					CommonUtils.ShowErrorMessage(this, Resources.ERROR_CANT_CREATE_NEW_PROJECT);
					this.DialogResult = DialogResult.Cancel;
					return;
				}
				try {
					// An empty template path is treated as failure through the same catch.
					string fileName = this.m_configManager.GetTemplateWGSModelGDBPath(this.SelectedEngineTypeInternal);
					if(string.IsNullOrEmpty(fileName)) {
						throw new Exception();
					}
				} catch(Exception) {
					this.m_fileSystem.UndoDirectoryCreation();
					CommonUtils.ShowWarningMessage(this, Resources.CANT_FIND_TEMPLATES);
					this.DialogResult = DialogResult.Cancel;
					return;
				}
				// Directory creation is confirmed, and settings saved, only after both checks
				// pass.
				this.m_fileSystem.AcceptDirectoryCreation();
				// saves dialog properties
				this.SaveDialogSettings();
			}
		}

		void SaveDialogSettings() {
			var currentUser = m_configManager.CurrentUser;
			if(currentUser == null) {
				return;
			}
			currentUser.SetValue(DIALOG_TASK_NAME, CITY_PROPERTY, this.NewProjectParameters.CityDirName);
			currentUser.SetValue(DIALOG_TASK_NAME, MODEL_GROUP_PROPERTY, this.NewProjectParameters.ModelCatalogueDirName);
			// Stores the full path up to its last separator. For example, "D:\Models\City_" plus
			// digits stores "D:\Models", which LoadDialogSettings reads back as the standalone
			// folder.
			currentUser.SetValue(DIALOG_TASK_NAME, MODEL_PATH_PROPERTY, txtFullPath.Text.Substring(0, txtFullPath.Text.LastIndexOf(Path.DirectorySeparatorChar)));
            // The engine is saved by its configuration name, which LoadDialogSettings maps back
            // with GetProjectTypeByEngineName.
            currentUser.SetValue(DIALOG_TASK_NAME, ENGINE_TYPE_PROPERTY, m_configManager.GetProjectTypeConfiguration(this.NewProjectParameters.ProjectType).Name);
			currentUser.SetValue(DIALOG_TASK_NAME, ADD_TIME_STAMP_PROPERTY, chbAddTimeStamp.Checked);
			currentUser.SetValue(DIALOG_TASK_NAME, PROJECT_SPATIAL_REFERENCE_CODE, this.NewProjectParameters.SpatialReferenceCode);
			currentUser.SetValue(DIALOG_TASK_NAME, DISTANCE_SPATIAL_REFERENCE_CODE, this.NewProjectParameters.DistanceSpatialReferenceCode);
			
			currentUser.SaveSettings();
		}

		#region Controls' events
		void cmbCities_SelectedIndexChanged(object sender, EventArgs e) {
			// A new city changes the available model groups, so they are reloaded before the path
			// is checked again.
			this.ReloadModelGroupComboBox(this.cmbModels.SelectedText);
			this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
		}

		void cmbModels_SelectedIndexChanged(object sender, EventArgs e) {
			this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
		}

		void txtProjectName_TextChanged(object sender, EventArgs e) {
			// Any name that differs from every engine name marks the name as typed by the user.
			// Nothing clears this flag, so later engine switches keep the name.
			if(this.m_configManager.GetProjectTypeByEngineName(this.txtProjectName.Text) == (ProjectTypes)(-1)) {
				this.m_modelNameChangedByUser = true;
			}
			if(FileSystemContext.Default.IsFileNameValid(this.txtProjectName.Text)) {

				this.UpdateModelFullPathEditBox();
				DirectoryInfo projectDirInfo = null;
				try {
					if(!string.IsNullOrEmpty(this.txtFullPath.Text)) {
						projectDirInfo = new DirectoryInfo(this.txtFullPath.Text);
					}
				} catch(Exception) {
				}
				// The name is marked wrong when the full path already exists as a directory; the
				// check applies only when the name is non-empty.
				if(projectDirInfo != null && projectDirInfo.Exists && this.txtProjectName.TextLength > 0) {
					this.errorProvider1.SetError(this.txtProjectName, Resources.PROJECT_PATH_EXISTS);
					this.m_isModelPathWrong = true;
				} else {
					this.errorProvider1.SetError(this.txtProjectName, string.Empty);
					this.m_isModelPathWrong = false;
				}
			} else {
				// Invalid file-name characters also mark the path wrong, which keeps OK disabled.
				this.m_isModelPathWrong = true;
				this.errorProvider1.SetError(this.txtProjectName, Resources.FILE_CONTAINS_INVALID_CHARACTERS);
			}
			this.UpdateOKButtonState();
		}

		// various engines available in the engine little groupbox
		void ProjectTypeChanged(object sender, EventArgs e) {
			// An untouched name follows the selected engine. Both spatial references are then
			// reset to that engine's defaults, distance first.
			if(!this.m_modelNameChangedByUser) {
				this.txtProjectName.Text = m_configManager.GetProjectTypeConfiguration(this.SelectedEngineTypeInternal).Name;
			} else {
				this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
			}
			this.InitDistanceSpatialReferenceByDefault();
			this.InitMapSpatialReferenceByDefault();
		}

		void chbAddTimeStamp_CheckedChanged(object sender, EventArgs e) {
			// The timestamp changes the full path, so the whole check runs again.
			this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
		}

		void btnCancel_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		void btnOK_Click(object sender, EventArgs e) {
			// btnOK carries DialogResult.OK, so closing leads to the OK branch of OnClosed.
			this.Close();
		}

		void btnSelectMapCoordSys_Click(object sender, EventArgs e) {
			// The window handle is passed as the picker's parent. A cancelled pick reaches the
			// setter as null and is ignored there.
			ISpatialReference sr = GeometryUtils.SelectSpatialReference(
				this.NewProjectParameters.SpatialReference, false, false, false, true, this.Handle.ToInt32());
			SetMapSpatialReference(sr);
		}

		void btnSelectDistanceCoordSys_Click(object sender, EventArgs e) {
			ISpatialReference sr = GeometryUtils.SelectSpatialReference(
				this.NewProjectParameters.DistanceSpatialReference, false, false, false, true, this.Handle.ToInt32());
			SetDistanceSpatialReference(sr);
		}

		void btnSelectCityPath_Click(object sender, EventArgs e) {
			using(FolderBrowserDialog dlg = new FolderBrowserDialog()) {
				dlg.Description = Resources.SELECT_NEW_PROJECT_FOLDER;
				dlg.ShowNewFolderButton = true;
				// The folder browser opens at the full path without its last segment, split at
				// '\\', when that folder exists.
				int lastBackslashIndex = this.txtFullPath.Text.LastIndexOf('\\');
				string dlgSelectedPath = lastBackslashIndex > 0 ? this.txtFullPath.Text.Substring(0, lastBackslashIndex) : this.txtFullPath.Text;
				if(Directory.Exists(dlgSelectedPath)) {
					dlg.SelectedPath = dlgSelectedPath;
				}
				if(dlg.ShowDialog(this) == DialogResult.OK) {
					// The chosen folder becomes the standalone target, and the path and OK state
					// are recomputed.
					this.m_standaloneProjectDir = new DirectoryInfo(dlg.SelectedPath);
					this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
					
					if(this.txtFullPath.TextLength > 0) {
						this.txtProjectName.Select();
						this.txtProjectName.Focus();
					}
				}
			}
		}

		void btnAddModel_Click(object sender, EventArgs e) {
			try {
				using(EnterStringValueForm nameForm = new EnterStringValueForm(Resources.NEW_MODEL_CATALOGUE_NAME, this.btnAddModel)) {
					if(nameForm.ShowDialog(this) != DialogResult.OK) {
						return;
					}
					// Creates the group inside the selected city and then preselects it. Any error
					// is shown as full exception text.
					DirectoryInfo newCatalogueDir = this.m_fileSystem.CreateModelCatalogueFolder(
						(DirectoryInfo)this.cmbCities.SelectedItem, nameForm.valueTextBox.Text);
					if(newCatalogueDir != null) {
						this.ReloadModelGroupComboBox(newCatalogueDir.Name);
						this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
					}
				}
			} catch(Exception exception) {
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		void btnAddCity_Click(object sender, EventArgs e) {
			try {
				using(EnterStringValueForm nameForm = new EnterStringValueForm(Resources.NEW_CITY_NAME, this.btnAddCity)) {
					if(nameForm.ShowDialog(this) != DialogResult.OK) {
						return;
					}
					// The reload selects the new city by its folder name, taken from the returned
					// path.
					string newCityPath = this.m_fileSystem.CreateCityDirectory(this.m_workspaceDir.FullName, nameForm.valueTextBox.Text);
					if(newCityPath != null) {
						this.ReloadCityComboBox(Path.GetFileName(newCityPath));
						this.txtProjectName_TextChanged(this.txtProjectName, EventArgs.Empty);
					}
				}
			} catch(Exception exception) {
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		void btnHelp_Click(object sender, EventArgs e) {
			this.ShowHelp();
		}
		#endregion
		#endregion

		#region Fields
		readonly IFOGFileSystem m_fileSystem;
		readonly IFogConfigurationManager m_configManager;
		readonly bool m_isWorkspaceMode;
		readonly DirectoryInfo m_defaultWorkspaceDir;

		/// <summary>
		/// m_workspaceDir is set in OnLoad, only in workspace mode. m_standaloneProjectDir is the
		/// target folder in standalone mode.
		/// </summary>
		DirectoryInfo m_workspaceDir;
		DirectoryInfo m_standaloneProjectDir;
		/// <summary>
		/// m_isModelPathWrong is kept by txtProjectName_TextChanged and read by
		/// UpdateOKButtonState. m_modelNameChangedByUser is read by ProjectTypeChanged.
		/// </summary>
		bool m_isModelPathWrong;
		bool m_modelNameChangedByUser;
		#endregion
	}
}
