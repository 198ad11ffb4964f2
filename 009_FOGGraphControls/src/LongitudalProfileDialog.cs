/*
 * Hosts a longitudinal profile chart (the inner LongitudalControl) beside a vertical toolbar, and
 * passes data loading, drawing, zooming, selection and extent changes through to that control.
 * Events raised by the inner control are relayed through protected Fire and Raise methods, so
 * outside code subscribes only to this dialog. The RunCommand methods run assignment or
 * interpolation commands on the loaded dataset. Each one adds to a command-name list and a
 * counter, then recalculates the envelope, zooms to the full extent and redraws. Apply and Cancel
 * pass the summary from CommandNameList to their event subscribers, then accept or decline the
 * dataset's changes. Initialize must run first: it creates the application context and sets
 * CurrentProject, which loads settings and picks the drawer factory, and several members use that
 * context without a null check.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;
using FOG.Common;
using ApplicationContext = FOG.Common.ApplicationContext;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;
using FOG.GraphControls.Drawers;
using FOG.GraphControls.Controls.Utilities.Tools;
using FOG.GraphControls.Calculate.Commands;
using FOG.GraphControls.Management.ProfileAdapting;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Controls.Utilities;

namespace FOG.GraphControls
{
	/// <summary>
	/// Основной элемент управления
	/// </summary>
	[ComVisible(false)]
	public partial class LongitudalProfileDialog : IndependentLocalizableControl, ILongitudalProfileDialogCommands, ILongitudalProfileDialogEvents
	{
		#region Private fields and constants

		/// <summary>
		/// Task name given to the ProfileDialogSetting that InitializeSettings creates for each
		/// project.
		/// </summary>
		private const string SETTING_TASK_NAME = "fogLP";
		/// <summary>
		/// Project type of the current project. It keeps its last value when the project is set to
		/// null, and each command object receives it.
		/// </summary>
		private ProjectTypes m_engineType = ProjectTypes.ptUnknown;
		/// <summary>
		/// Created in Initialize. Until then it is null, which is why the selection paths check it
		/// before firing the map's selection-changed event.
		/// </summary>
		private ApplicationContext m_appContext;
		private IFogApplication m_fogApplication;
		/// <summary>
		/// Backing field of CurrentProject. Assigning through the property also updates the engine
		/// type, the settings and the drawer factory, and the Apply handler checks this field
		/// directly.
		/// </summary>
		private ICalveNia m_project;
		/// <summary>
		/// Command names appended one after another, with no separator, by each RunCommand call
		/// since CommandNameList was last read.
		/// </summary>
		private string m_commandNameList = String.Empty;
		/// <summary>
		/// Number of assignment commands run since the last read of CommandNameList. Together with
		/// the interpolation count it chooses between the summary text and the raw name list.
		/// </summary>
		private int m_assignmentOperationCount = 0;
		private int m_interpolationOperationCount = 0;
		/// <summary>
		/// Settings provider taken from the project options in InitializeSettings. ReadAllSettings
		/// and SetAllSettings read from and write to it, so it must be assigned before either is
		/// called.
		/// </summary>
		private ILongitudinalProfileSettingProvider m_provider = null;
		/// <summary>
		/// Backing field of Settings. It holds the ProfileDialogSetting built for the current
		/// project.
		/// </summary>
		private ILongitudalProfileDialogSetting m_settings = null;

		#endregion Private fields and constants

		#region Constructors

		/// <summary>
		/// Профиль продольного сечения
		/// </summary>
		public LongitudalProfileDialog()
		{
			// The UI culture is set before InitializeComponent, because ApplyResources there reads
			// the resources for the thread's current UI culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
			InitializeComponent();

			// Sets the starting enabled state of Apply and Cancel from the inner control's
			// changed-elements flag.
			UpdateAcceptDeclineButtonStatuses();

			HelpCode = FogHelpCodes.ProfileWindow;
			// Подписываемся на событие об изменении физических экстентов
			longitudalControl.OnEditPipe += FireOnEditPipeEvent;
			// Each inner-control event goes to the matching Fire or Raise method, which forwards
			// it to this dialog's subscribers only when there are any.
			longitudalControl.OnEditManhole += FireOnEditManholeEvent;
			longitudalControl.OnChangeSurfacePicture += FireOnChangeSurfacePictureEvent;
			longitudalControl.OnSelectObjects += FireOnSelectObjectsEvent;
			longitudalControl.PhysicalExtentChanged += RaisePhysicalExtentChanged;

			// Pan is registered twice: as the default tool for the middle mouse button, and as the
			// tool tied to btnPan. Each other check button gets its own tool instance.
			ToolsManager toolsManager = new ToolsManager(longitudalControl);
			PanGraphicControlTool panGraphicControlTool = new PanGraphicControlTool();
			toolsManager.AddDefaultTool(panGraphicControlTool, MouseButtons.Middle);
			toolsManager.AssociateToolAndButton(panGraphicControlTool, btnPan);
			toolsManager.AssociateToolAndButton(new SelectGraphicsControlTool(), btnSelectFeature);
			// Identify drags a dashed rectangle limited to the X direction, while the zoom tools
			// drag in both directions.
			toolsManager.AssociateToolAndButton(new RectangleGraphicControlTool(FogChartToolCode.Identify, FrameStyle.Dashed, DragAreaType.OnlyX), btnIdentify);
			toolsManager.AssociateToolAndButton(new RectangleGraphicControlTool(FogChartToolCode.ZoomIn, FrameStyle.Dashed, DragAreaType.All), btnZoomIn);
			toolsManager.AssociateToolAndButton(new RectangleGraphicControlTool(FogChartToolCode.ZoomOut, FrameStyle.Dashed, DragAreaType.All), btnZoomOut);
			// The manager is handed to the inner control only after every tool has been associated
			// with its button.
			longitudalControl.ToolsManager = toolsManager;

			SubscribeOnKeyDown(this);
		}
		
		#endregion Constructors

		#region Public methods

		private ICalveNia CurrentProject
		{
			get 
			{ 
				return m_project; 
			}
			// The setter order matters: the engine type is recorded first, then settings are built
			// for the project, then the drawer factory is chosen, then toolbar text is
			// re-localized.
			set
			{
				m_project = value;
				if (m_project != null)
				{
					m_engineType = m_project.ProjectType;
					// Stores the project type in BaseSetting.CurrentEngine. With a null project,
					// both this value and m_engineType keep whatever they held before.
					BaseSetting.CurrentEngine = m_engineType;
					FOG.GraphControls.Settings.BaseSetting.CurrentEngine = m_engineType;
              }
				// InitializeSettings does nothing for a null project, so the previous Settings and
				// provider stay in place.
				InitializeSettings();
				// With no project, the standard drawer factory is used instead of the project's
				// GUI configuration.
				longitudalControl.DrawersFactory = (m_project != null) ?
					m_project.GuiConfiguration.ProfileDrawersFactory :
					new StandardLongitudinalProfileDrawerFactory();
				// Re-applies the localized resources to the toolbar and its buttons for the
				// culture in use now.
				UpdateControlByCurrentCulture();
			}
		}

		/// <summary>
		/// True before Initialize has set a project, and also when the repository supplied no
		/// current project.
		/// </summary>
		public bool IsNotProjectSpecified
		{
			get
			{
				return CurrentProject == null;
			}
		}

		/// <summary>
		/// Загружаемый набор данных, который отображается в таблице и на диаграмме
		/// </summary>
	    public ILongitudinalProfileDataset ProfileDataset
	    {
	        get
	        {
                // The dataset is owned by the inner control. This property only reads it.
                return longitudalControl.ProfileDataset;
	        }
	    }

        internal ILongitudinalProfileDataset ProfileBackgroundDataset
        {
            get
            {
                return longitudalControl.ProfileBackgroundDataset;
            }
        }

        /// <summary>
        /// Загружает данные в контрол
        /// </summary>
        public void LoadData(ILongitudinalProfileDataset longitudinalProfileDataset)
        {
            // A null argument is replaced with a default dataset, so the inner control always
            // receives a dataset.
            longitudalControl.LoadData(longitudinalProfileDataset ?? ProfileDatasetConstructor.CreateDefaultProfileDataset());

            // When the button state does not match the control's table visibility, only the button
            // is synced and the method returns here. The button-state update and the
            // surface-picture event below run only when the two already agreed. Setting Checked
            // raises CheckedChanged, but its handler then finds them equal and does nothing.
            if(IsTableVisible != btnShowTable.Checked)
            {
                btnShowTable.Checked = IsTableVisible;
                return;
            }

            
            UpdateAcceptDeclineButtonStatuses();

            // Tells subscribers the picture changed after new data was loaded.
            FireOnChangeSurfacePictureEvent();
        }


        
            
        /// <summary>
        /// Loads a background dataset with the same null substitution as LoadData. It does not
        /// touch the buttons and raises no events.
        /// </summary>
        internal void LoadBackData(ILongitudinalProfileDataset longitudinalProfileDataset)
        {
            longitudalControl.LoadBackgroundData(longitudinalProfileDataset ??
                                                 ProfileDatasetConstructor.CreateDefaultProfileDataset());
        }

        /// <summary>
        /// Видима ли таблица профиля?
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsTableVisible
        {
            get
            {
                // Table visibility is stored in the inner control. The property forwards reads and
                // writes to it.
                return longitudalControl.IsTableVisible;
            }
            set
            {
                longitudalControl.IsTableVisible = value;
            }
        }

		/// <summary>
		/// Устанавливает видимость таблицы в профиле
		/// </summary>
		private void btnShowTable_CheckedChanged(object sender, EventArgs e)
		{
            // This guard breaks the loop with DrawContent. DrawContent sets btnShowTable.Checked
            // from IsTableVisible, which raises this handler, and here the values already match.
            if (IsTableVisible != btnShowTable.Checked)
            {
                IsTableVisible = btnShowTable.Checked;
                // Showing or hiding the table changes the layout, so the content is resized and
                // redrawn rather than just repainted.
                ResizeContent();
                if (CurrentProject != null)
                {
                    // The profile is mirrored to the layout element only when a project is set.
                    CurrentProject.ConfigurationManager.Extension.ProfileManager.MirrorProfileToLayoutElement();
                }
            }
		}

		internal void OnProfileSettingsChanges()
        {
			// Forwards a settings change to the inner control, which owns the chart settings.
			longitudalControl.OnProfileSettingsChanges();
        }

        /// <summary>
        /// Можно ли применить к объектам вносимые в профиль изменения?
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAcceptable
        {
			// True while the inner control reports changed elements. Apply and Cancel are enabled
			// only in that state.
			get { return longitudalControl.ContainsChangedElements; }
        }

        private void UpdateAcceptDeclineButtonStatuses()
        {
            // Apply and Cancel always share a single enabled state.
            btnApplyChanges.Enabled = btnCancelChanges.Enabled = IsAcceptable;
        }

        public string CommandNameList
        {
            // Reading this property has side effects: it returns a summary and then clears the
            // list and both counters. Each Apply or Cancel therefore reports only the commands run
            // since the previous read.
            get
            {
                string result;               
                // For more than one command in total, a count summary replaces the names. For
                // example, two assignments and one interpolation give the LP_ASSSIGN text plus
                // "2", a space, then the LP_INTERPOLATE text plus "1". One command returns its
                // name, and none returns an empty string.
                if (m_assignmentOperationCount + m_interpolationOperationCount > 1)
                {
                    result =  FOG.Common.Properties.Resources.LP_ASSSIGN +
                                m_assignmentOperationCount + " " +
                                FOG.Common.Properties.Resources.LP_INTERPOLATE +
                                m_interpolationOperationCount;
                }
                else 
                {
                    result = m_commandNameList;
                }

                // The reset happens on every read, including reads that return the summary.
                m_assignmentOperationCount = 0;
                m_interpolationOperationCount = 0;
                m_commandNameList = String.Empty;

                return result;
            }
        }

        /// <summary>
        /// Фабрика, выдающая объекты для запроса помощи для определённого
        /// окна в зависимости от его типа
        /// </summary>
        protected override IHelpFactory HelpFactory
        {
            get
            {
                // m_fogApplication and m_appContext are set only in Initialize, and this getter
                // does not check them for null.
                IFogExtension fogExtension = m_fogApplication.ExtensionEnvironment.GetExtension(m_appContext.Application);
                return fogExtension.HelpFactory;
            }
        }
        #endregion Public methods
        #region Events raising

        #region IDataChangeEventInformer members

        #region Physical extents changed event

        /// <summary>
        /// Событие, срабатывающее при изменении физических экстентов.
        /// </summary>
        public event OnPhysicalExtentChanged PhysicalExtentChanged;

        /// <summary>
        /// Послать сообщение о событии OnPhysicalExtentChanged.
        /// </summary>
        private void RaisePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            // The event fires only when something has subscribed, and receives the inner control's
            // current physical domains.
            if (PhysicalExtentChanged != null)
                PhysicalExtentChanged(currentPhysicalDomains);
        }

        #endregion Physical extents changed event
        #endregion IDataChangeEventInformer members

        #region Accept Changes calback

        /// <summary>
        /// Событие запущенно кнопкой Accept нажата и внесённые изменении применены к базе данных
        /// </summary>
        public event OnChangeEvents OnChangeAccept;

        /// <summary>
        /// Послать сообщение о событии OnChangeAccept.
        /// </summary>
        protected virtual void FireOnChangeAcceptEvent()
        {
            // Reading CommandNameList here clears the accumulated names and counters.
            if(OnChangeAccept != null)
                OnChangeAccept(CommandNameList);
        }

        #endregion Accept Changes calback

        #region Decline Changes calback

        /// <summary>
        /// Событие запущенно кнопкой Decline и внесённые изменения отменены
        /// </summary>
        public event OnChangeEvents OnChangeDecline;

        /// <summary>
        /// Послать сообщение о событии OnChangeDecline.
        /// </summary>
        protected virtual void FireOnChangeDeclineEvent()
        {
            if(OnChangeDecline != null)
                OnChangeDecline(CommandNameList);
        }
        #endregion Decline Changes calback

		#region OnEditPipe calback
		/// <summary>
		///  Событие запускает метод редактирования выделенного трубопровода
		/// </summary>
		public event OnEditObject OnEditPipe;

		/// <summary>
		/// Послать сообщение о событии OnEditPipe.
		/// </summary>
		protected virtual void FireOnEditPipeEvent(string id)
		{
			// Relays the id received from the inner control unchanged.
			if(OnEditPipe != null)
			{
				OnEditPipe(id);
			}
		}
		#endregion OnEditPipe calback

		#region OnEditManhole calback
		/// <summary>
		///  Событие запускает метод редактирования выделенного колодца
		/// </summary>
		public event OnEditObject OnEditManhole;

		/// <summary>
		/// Послать сообщение о событии OnEditManhole.
		/// </summary>
		protected virtual void FireOnEditManholeEvent(string id)
		{
			if(OnEditManhole != null)
			{
				OnEditManhole(id);
			}
		}
		#endregion OnEditManhole calback

		#region OnChangeSurfacePicture calback
		/// <summary>
		/// Событие запускается, когда изменяется геометрия поверхности
		/// </summary>
		public event OnChangePicture OnChangeSurfacePicture;

		/// <summary>
		/// Послать сообщение о событии OnChangeSurfacePicture.
		/// </summary>
		protected virtual void FireOnChangeSurfacePictureEvent()
		{
			// DrawContent and LoadData also call this, so subscribers hear about every redraw, not
			// only changes to the surface geometry.
			if(OnChangeSurfacePicture != null)
			{
				OnChangeSurfacePicture();
			}
		}
		#endregion OnChangeSurfacePicture calback

		#region OnSelectObjects calback
		/// <summary>
		/// Событие запускается, когда выделяется обект на схеме или в таблице
		/// </summary>
		public event OnSelectObject OnSelectObjects;

		/// <summary>
		/// Послать сообщение о событии OnSelectObjects.
		/// </summary>
        protected virtual void FireOnSelectObjectsEvent(IFOGLongitudinalSectionContent sectionObject)
		{
            // Selection is forwarded only when a dataset is loaded and not empty, and is dropped
            // otherwise. After forwarding, the map context's selection-changed event also fires
            // once Initialize has set the application context.
            if (OnSelectObjects != null && ProfileDataset != null && !ProfileDataset.IsEmpty)
            {
                OnSelectObjects(sectionObject);
                if (m_appContext != null)
                    m_appContext.DefaultMapContext.FireSelectionChangedEvent();
            }
		}
		#endregion OnSelectObjects calback
        #endregion Events raising
        #region Events handling

		#region Control logic event handlers



        /// <summary>
        /// Нажатие кнопки Apply Changes (внесённые в профиль изменений записываются в БД).
        /// </summary>
        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            try
            {
                // Changes are written only when a project exists and its workspace is in edit
                // state. Otherwise a warning is shown and the pending changes stay as they are.
                if (m_project == null || !m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace))
                {
                    m_appContext.ShowMessage(FOG.Common.Properties.Resources.ERROR_CHANGES_CANT_BE_APPLIED_RESTART_EDITING,
                        FOG.Common.Properties.Resources.SAVE_OPERATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

				// The accept event fires before the dataset's AcceptChanges. Subscribers therefore
				// see the changes still pending, and this call also clears the command counters
				// through CommandNameList.
				FireOnChangeAcceptEvent();

				if (ProfileDataset != null)
				{
					ProfileDataset.AcceptChanges();
				}

                // After accepting, the button state is refreshed from the changed-elements flag
                // and the chart is redrawn.
                UpdateAcceptDeclineButtonStatuses();
                DrawContent();
            }
            catch (Exception exc)
            {
                // Any failure during the apply sequence is shown to the user as the full exception
                // text.
                m_appContext.ShowErrorMessage(exc.ToString());
            }
        }

        /// <summary>
        /// Нажатие кнопки Cancel Changes.
        /// </summary>
        private void btnCancelChanges_Click(object sender, EventArgs e)
        {
            try
            {
				// Mirrors Apply: subscribers are told first, then the dataset rolls back its
				// changes, then the buttons and the chart are refreshed.
				FireOnChangeDeclineEvent();

				if (ProfileDataset != null)
				{
					ProfileDataset.DeclineChanges();
				}

                UpdateAcceptDeclineButtonStatuses();
                DrawContent();
            }
            catch (Exception exc)
            {
                m_appContext.ShowErrorMessage(exc.ToString());
            }
        }

        /// <summary>
        /// Устанавливает режим работы с профилем
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FogChartToolCode Mode
        {
            set
            {
                // Write-only property. The mode is stored in the inner control.
                longitudalControl.Mode = value;
            }
        }

		private void btnFullExtent_Click(object sender, EventArgs e)
		{
			// Resets to the full extent, then redraws, which also refreshes the buttons and raises
			// the picture event.
			ZoomAll();
			DrawContent();
        }
        #endregion Control logic event handlers

        #region Settings Handling
        
        /// <summary>
        /// Текущие настройки
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudalProfileDialogSetting Settings
        {
            get
            { 
                return m_settings; 
            }
        	set
            {
                // A null value is stored, but the inner control keeps its previous
                // ControlSettings.
                m_settings = value;
        	    if (m_settings != null)
        	    {
					longitudalControl.Settings = m_settings.ControlSettings;
        	    }
            }
        }

        /// <summary>
        /// Инициализация настроек для отдельного проекта
        /// </summary>
        protected void InitializeSettings()
        {
            if (m_project != null)
            {
				
                // Order matters here. The provider is fetched first, a fresh settings object is
                // created, the provider loads its stored values, and only then does
                // ReadAllSettings copy them into Settings through m_provider.
                m_provider = m_project.ConfigurationManager.Extension.Options.LongitudinalProfileSettingsProvider;
                Settings = new ProfileDialogSetting(LongitudalProfileDialog.SETTING_TASK_NAME);
                m_provider.LoadSettings();
                ReadAllSettings();
            }
        }

        /// <summary>
        /// Устанавливает текст контрола в текущей локализации
        /// </summary>
        private void UpdateControlByCurrentCulture()
        {
            // The culture is refreshed first so that the resource manager below returns text for
            // the current UI culture. Layout is suspended while the toolbar and its buttons are
            // updated.
            System.Threading.Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
            SuspendLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LongitudalProfileDialog));

            resources.ApplyResources(toolBar, "toolBar");
            resources.ApplyResources(btnSelectFeature, "btnSelectFeature");
            resources.ApplyResources(btnClearSelection, "btnClearSelection");
            resources.ApplyResources(btnZoomIn, "btnZoomIn");
            resources.ApplyResources(btnZoomOut, "btnZoomOut");
            resources.ApplyResources(btnFullExtent, "btnFullExtent");
            resources.ApplyResources(btnPan, "btnPan");
            resources.ApplyResources(btnApplyChanges, "btnApplyChanges");
            resources.ApplyResources(btnCancelChanges, "btnCancelChanges");
            resources.ApplyResources(btnIdentify, "btnIdentify");
            resources.ApplyResources(btnShowTable, "btnShowTable");
            resources.ApplyResources(btnShowHelp, "btnShowHelp");
            ResumeLayout();
        }

        /// <summary>
        /// Загружает все настройки
        /// </summary>
        public void ReadAllSettings() 
		{
	        ((IBaseSetting)Settings).ReadSettingsFromProvider(m_provider);
		}

        /// <summary>
        /// Сохраняет все настройки
        /// </summary>
		public void SetAllSettings() 
		{
	        ((IBaseSetting)Settings).WriteSettingsToProvider(m_provider);
		}
        #endregion Settings Handling
        #region Calculate actions

        /// <summary>
        /// Запуск команды устанавливающие отметки колодцев по отметке земли
        /// </summary>
        /// <param name="height">высота над землёй</param>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandBottomManholeToGroundLevel(double height)
        {
            // Every command method reads NetworkLevelPrecision from the current project, so it
            // needs a project to be set. Each one builds a command object over the current
            // dataset, runs it, appends its name, counts it, recalculates the envelope, zooms to
            // the full extent and redraws.
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            AssignValueCommands commands = new AssignValueCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.SetManholeBottomLevelByGroundLevel(height);
            m_commandNameList += result.CommandName;
            // Counted as an assignment in the CommandNameList summary.
            m_assignmentOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                // Runs before ZoomAll, so the zoom works on the envelope after the command's
                // changes.
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			// DrawContent also re-evaluates Apply and Cancel, which the command's changes can
			// enable.
			DrawContent();

            return result;
        }

        /// <summary>
        /// Запуск команды устанавливающие отметки колодцев по отметкам трубопроводов
        /// </summary>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandBottomManholeToPipes()
        {
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // Assignment commands receive the engine type and the precision read just above.
            AssignValueCommands commands = new AssignValueCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.SetManholeBottomLevelToPipeLevel();
            m_commandNameList += result.CommandName;
            m_assignmentOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result;
        }

        /// <summary>
        /// Задать отметку верха колодца на определённую высоту над его дном
        /// </summary>
        /// <param name="height">
        /// Второй интересующий уровень, расстояние до
        /// которого будет вычисляться.
        /// </param>
        public ICommandResult RunCommandHightManholeByBottom(double height)
        {
            // Sets the top of each manhole from its bottom level plus the given height, and counts
            // as an assignment.
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            AssignValueCommands commands = new AssignValueCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.SetManholeTopLevelByBottom(height);
            m_commandNameList += result.CommandName;
            m_assignmentOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result; 
        }

		/// <summary>
		/// Задать отметку дна колодца на определённую высоту над его верхом
		/// </summary>
		/// <param name="height">
		/// Второй интересующий уровень, расстояние до
		/// которого будет вычисляться.
		/// </param>
		public ICommandResult RunCommandHightManholeByTop(double height)
		{
			int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
			AssignValueCommands commands = new AssignValueCommands(longitudalControl.ProfileDataset, m_engineType, precis);
			// This is the bottom-from-top variant. The counter is incremented after the envelope
			// recalculation, which does not affect the summary.
			ICommandResult result = commands.SetManholeBottomLevelByTop(height);
            m_commandNameList += result.CommandName;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

            m_assignmentOperationCount++;

			ZoomAll();
			DrawContent();

			return result;
		}

		/// <summary>
		/// Запуск команды устанавливающие отметки трубопроводов по отметкам колодцев
		/// </summary>
		/// <returns>Результат выполнения команды</returns>
		public ICommandResult RunCommandPipesToBottomManhole()
		{
			int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
			AssignValueCommands commands = new AssignValueCommands(longitudalControl.ProfileDataset, m_engineType, precis);
			// Pipe levels are derived from manhole bottom levels, and this counts as an
			// assignment.
			ICommandResult result = commands.SetPipeLevelsToBottomManholeLevel();
			m_commandNameList += result.CommandName;
			m_assignmentOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

			return result;
		}

		/// <summary>
		/// Запуск команды устанавливающие отметки верхов колодцев по отметкам земли
		/// </summary>
		/// <returns>Результат выполнения команды</returns>
		public ICommandResult RunCommandTopManholeToGroundLevel()
		{
			int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
			AssignValueCommands commands = new AssignValueCommands(longitudalControl.ProfileDataset, m_engineType, precis);
			// Manhole tops are set from ground level, and this counts as an assignment like the
			// other AssignValueCommands.
			ICommandResult result = commands.SetManholeTopLevelByGroundLevel();
			m_commandNameList += result.CommandName;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			m_assignmentOperationCount++;

			ZoomAll();
			DrawContent();

			return result;
		}
        
        /// <summary>
        /// Запуск команды переопределяющей состояния колодцев
        /// </summary>
        /// <param name="from">Старый статус</param>
        /// <param name="to">Новый статус</param>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandChangeManholeStatus(fogMeasurementTypes from, fogMeasurementTypes to)
        {
            // Status changes use InterpolateCommands without a precision and are counted as
            // interpolations, so they do not read the project settings.
            InterpolateCommands commands = new InterpolateCommands(longitudalControl.ProfileDataset, m_engineType);
            ICommandResult result = commands.CommandChangeManholeStatus(from, to);
            m_commandNameList += result.CommandName;
            m_interpolationOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result;
        }

        /// <summary>
        /// Запуск команды переопределяющей состояния труб
        /// </summary>
        /// <param name="from">Старый статус</param>
        /// <param name="to">Новый статус</param>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandChangePipesStatus(fogMeasurementTypes from, fogMeasurementTypes to)
        {
            InterpolateCommands commands = new InterpolateCommands(longitudalControl.ProfileDataset, m_engineType);
            // Same as the manhole variant, applied to pipes. It is counted as an interpolation.
            ICommandResult result = commands.CommandChangePipesStatus(from, to);
            m_commandNameList += result.CommandName;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

            m_interpolationOperationCount++;

			ZoomAll();
			DrawContent();

            return result;
        }

        /// <summary>
        /// Запуск команды определения отметок или высот верхов колодцев
        /// </summary>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandInterpolateTopManhole()
        {
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // Interpolation commands that compute levels are given the network level precision.
            InterpolateCommands commands = new InterpolateCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.CommandInterpolateTopManhole();
            m_commandNameList += result.CommandName;
            m_interpolationOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result;
        }

        /// <summary>
        /// Запуск команды определения отметок или высот низов колодцев
        /// </summary>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandInterpolateBottomManhole()
        {
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // Interpolates manhole bottom levels or heights and counts as an interpolation.
            InterpolateCommands commands = new InterpolateCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.CommandInterpolateBottomManhole();
            m_commandNameList += result.CommandName;
            m_interpolationOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result;
        }

        /// <summary>
        /// Запуск команды определения отметок или высот верхов труб
        /// </summary>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandInterpolateTopPipe()
        {
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // Interpolates the top levels or heights of pipes and counts as an interpolation.
            InterpolateCommands commands = new InterpolateCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.CommandInterpolateTopPipe();
            m_commandNameList += result.CommandName;
            m_interpolationOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result;
        }

        /// <summary>
        /// Запуск команды определения отметок или высот низов труб
        /// </summary>
        /// <returns>Результат выполнения команды</returns>
        public ICommandResult RunCommandInterpolateBottomPipe()
        {
            int precis = m_project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // Interpolates the bottom levels or heights of pipes and counts as an interpolation.
            InterpolateCommands commands = new InterpolateCommands(longitudalControl.ProfileDataset, m_engineType, precis);
            ICommandResult result = commands.CommandInterpolateBottomPipe();
            m_commandNameList += result.CommandName;
            m_interpolationOperationCount++;

            if (longitudalControl != null && ProfileDataset != null)
            {
                ProfileDataset.RecalculateMaxEnvelope();
            }

			ZoomAll();
			DrawContent();

            return result;
        }
    #endregion Calculate actions
        #region Chart visualisation routines

		internal IDomain2dCollection CurrentExtents
        {
            get
            {
				// Returns the physical ports of the work area's view ports, keyed by unit name.
				return longitudalControl.ProfileWorkArea.ViewPorts.PhysicalPorts;
            }
            set
            {
                // A null value becomes an empty collection. If the requested extents lack the
                // dataset's main unit, the dataset's own element extents are used instead. If the
                // dataset has no element extents, the main unit gets the default physical port.
                // For example, null with no element extents falls back to the dataset's
                // collection, which then gains the default port. Because both variables then refer
                // to that same collection, the default is passed as both the requested and the
                // saved main domain.
                IDomain2dCollection extents = value ?? new Domain2dCollection();
                ILongitudinalProfileDataset dataset = longitudalControl.ProfileWorkArea.ProfileDataset;
                IDomain2dCollection gisExtents = dataset.GetElementExtents();
                string gisMainUnitName = dataset.MainProfileUnit;

                if (!extents.ContainsKey(gisMainUnitName))
                {
                    extents = gisExtents;
                }

                if (gisExtents.Count == 0)
                {
                    gisExtents.Add(gisMainUnitName, ViewPort2D.DefaultPhysicalPort);
                }

                // Ports are set relative to the main unit only when the view ports already contain
                // that unit's name. Otherwise they are replaced with the dataset's extents.
                if (extents != null && extents.ContainsKey(gisMainUnitName) && longitudalControl.ProfileWorkArea.ViewPorts.ContainsName(gisMainUnitName))
                {
                    IDomain2D gisPortValue = extents[gisMainUnitName];
                    IDomain2D savedPortValue = gisExtents[gisMainUnitName];
                    // Passes the requested main domain, the dataset's main domain and the
                    // dataset's full extents.
                    longitudalControl.ProfileWorkArea.ViewPorts.SetPhysicalPortsByMain(gisPortValue, savedPortValue, gisExtents);
					
                    
                }
                else
                {
                    longitudalControl.ProfileWorkArea.ViewPorts.PhysicalPorts = gisExtents;
                }
            }
        }
        #endregion Chart visualisation routines

        #endregion Events handling

		#region Public API

		#region Control methods
		/// <summary>
		/// Сброс выделения
		/// </summary>
		private void btnClearSelection_Click(object sender, EventArgs e)
		{
			// The toolbar button clears the selection through the same path as the public
			// UnselectAll.
			UnselectAll();
		}

		/// <summary>
		/// Показывает профиль целиком
		/// </summary>
		public void ZoomAll()
		{
			longitudalControl.ZoomAll();
		}

		/// <summary>
		/// Сбрасывает выделение
		/// </summary>
		public void UnselectAll()
		{
			// After clearing the chart selection, the map context is notified when Initialize has
			// set it.
			longitudalControl.UnselectAll();
			if (m_appContext != null)
                m_appContext.DefaultMapContext.FireSelectionChangedEvent();
        }

		/// <summary>
		/// Возвращает размеры рисунка, которые не искажают пропорции между нужными коэффициентами,
		/// и максимально близкие к исходным
		/// </summary>
		/// <param name="size">Размеры заданной области</param>
		/// <param name="coefficient">Коэффициент увеличения</param>
		/// <returns></returns>
		public System.Drawing.Size GetAdjustedBitmapSize(System.Drawing.Size size, out float coefficient)
		{
			// Forwards to the inner control. The coefficient comes back through the out parameter.
			return longitudalControl.GetAdjustedBitmapSize(size, out coefficient);
		}
		/// <summary>
		/// Рисует текущее изображение в переданном контрол
		/// </summary>
		/// <param name="graphics">Графическая поверхность, куда выводится картинка</param>
		/// <param name="rectangleToDraw">Прямоугольник для отрисовки</param>
		public void DrawToCustomRectangle(Graphics graphics, Rectangle rectangleToDraw, bool scaleSymbols)
		{
			// scaleSymbols is passed to the inner control as given.
			longitudalControl.DrawToCustomRectangle(graphics, rectangleToDraw, scaleSymbols);
		}

		public void Draw(Graphics graphics)
		{
			longitudalControl.Draw(graphics);
		}

		/// <summary>
		/// Перерисовывает контрол
		/// </summary>
		public void DrawContent()
		{
			try
			{
				// Draws the profile, refreshes Apply and Cancel, and syncs the table button.
				// Setting Checked here re-enters btnShowTable_CheckedChanged, which does nothing
				// once the values match.
				longitudalControl.DrawProfile();
                UpdateAcceptDeclineButtonStatuses();
                btnShowTable.Checked = IsTableVisible;
			}
			catch (Exception)
			{
			}

	        // Any exception from the steps above is swallowed, and the picture event still fires
	        // afterwards.
	        FireOnChangeSurfacePictureEvent();
		}

		/// <summary>
		/// Перерисовывает контрол принудительно
		/// </summary>
		public void ResizeContent()
		{
			try
			{
				// Resizing and redrawing failures are swallowed, so callers such as the table
				// toggle are never interrupted.
				longitudalControl.ResizeAndRedrawContent();
			}
			catch (Exception)
			{
			}
		}
		#endregion Control methods

		#endregion Public API
		#region IFOGDockableControl Members

		/// <summary>
		/// Заголовок контрола, отображаемый в заголовке окна нужного стыкуемого окна
		/// </summary>
		public string Caption
		{
			// The caption is read from the common resources on each access rather than cached.
			get { return PROFILE_CAPTION; }
		}

        private static string PROFILE_CAPTION
        {
            get
            {
                return FOG.Common.Properties.Resources.CAPTION_PROFILE_WINDOW;
            }
        }
        /// <summary>
		/// Метод вызывается при инициализации контрола
		/// </summary>
		public void Initialize(IFogApplication fogApplication, IApplication application)
		{
            // The application context is created before CurrentProject is assigned. The project
            // comes from the extension's repository, and assigning it loads the settings and the
            // drawer factory.
            Trace.WriteLine("Dockable control is initialized " + this.GetType().FullName);
			m_fogApplication = fogApplication;
			m_appContext = new ApplicationContext(application);

			IFogExtension ext = m_fogApplication.ExtensionEnvironment.GetExtension(application);
			CurrentProject = ext.ProjectRepository.CurrentProject;
		}

		#endregion
		#region WindowProc handling

	    /// <summary>
        /// Обработка сообщений окна
        /// </summary>
        /// <param name="m">Системное сообещние</param>
        protected override void WndProc(ref Message m)
        {
            // For the message and WParam values checked here, when the host application's window
            // is not the foreground window, the packed LParam point is mapped from this control's
            // client coordinates into the toolbar's. The toolbar item under it is then clicked
            // directly.
            if (m.Msg == 0x0210)
            {
				if (m.WParam.ToInt32() == 0x0201)
				{
					if (m_appContext.Application.hWnd != CommonUtils.GetForegroundWindow().ToInt32())
					{
						System.Drawing.Point point = toolBar.PointToClient(
							this.PointToScreen(new System.Drawing.Point(m.LParam.ToInt32())));
						ToolStripItem items = toolBar.GetItemAt(point);
                        // A click outside every toolbar item finds no item and is ignored.
                        if (items != null)
                        {
                            items.PerformClick();
                        }
					}
				}
            }
            
            // Every message still reaches the base window procedure, including ones handled above.
            base.WndProc(ref m);
        }


		#endregion
		/// <summary>
		/// Table visibility is handled in btnShowTable_CheckedChanged. With CheckOnClick set, a
		/// click toggles Checked, which raises that event.
		/// </summary>
		private void btnShowTable_Click(object sender, EventArgs e)
		{

		}

        private void btnShowHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
	}
}
