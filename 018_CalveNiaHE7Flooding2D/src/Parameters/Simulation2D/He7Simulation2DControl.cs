/*
 * Edits a list of 2D simulation parameter items and starts a 2D simulation for the selected one.
 * The constructor hands the list buttons to a list mediator and binds each form control to a
 * property of the current item through getter and setter lambdas. The nested mediator re-runs
 * validation and the enabled-state update after every item switch or property edit. The chosen
 * Extran parameter set is looked up in the geodatabase, and its start time, end time and Hystem
 * set are cached in fields. Display, validation and launch all read those cached fields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;

using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Simulation;
using CalveNia.HE7Flooding2D.Utilities;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project.GUI.RowProviderStrategies;
using FOG.Project.SpecificObjects.Parameters;
using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.Structure;
using FOG.Project.Structure;
using FOG.Project.Simulation;

namespace CalveNia.HE7Flooding2D.Parameters.Simulation2D
{
	public partial class He7Simulation2DControl : FogParameterControl, IFogParameterControlHelpCode
	{
		#region Private fields...

		/// <summary>
		/// Owns both the list mediator and the item-controls mediator, and calls back into
		/// ValidateControl and UpdateControlEnabledState.
		/// </summary>
		private He7Simulation2DControlMediator m_mediator;

		/// <summary>
		/// Cached values of the Extran set, filled by UpdateExtranParameterSetValues; a null or
		/// DateTime.MinValue here means no set is chosen or the set was not found.
		/// </summary>
		private string m_hystemParameterSet;
		private DateTime m_extranStartTime;
		private DateTime m_extranEndTime;

		/// <summary>
		/// Marks invalid controls; ValidateControl clears it at the start of every run, so only
		/// current failures are shown.
		/// </summary>
		private ErrorProvider m_errorProvider;

		#endregion

		#region Constructor...

		public He7Simulation2DControl()
		{
			// Must run first, because the buttons and controls passed to the mediators below are
			// created here.
			InitializeComponent();

			m_errorProvider = new ErrorProvider();

			m_mediator = new He7Simulation2DControlMediator(this);
			m_mediator.ListMediator = new DatasetItemListMediator<IHe7Simulation2D>()
			{
				AddButton = btnAdd,
				DeleteButton = btnDelete,
				RenameButton = btnRename,
                CopyButton = btnCopy,
				ItemsList = lbItems,
				NameManipulationStrategy = new SimpleItemNameManipulationStrategy<IHe7Simulation2D>()
				{
					NewNameDialogText = Properties.Resources.INPUT_NEW_ITEM_NAME,
				}
			};


			var mediator = m_mediator.ItemControlsMediator = new FogDataItemControlMediator<IHe7Simulation2D>();

			// Bind text boxes...
			mediator.BindTextBoxToProperty(textBoxName, (textbox, item) => { textbox.Text = item.Name; }, (textbox, item) => { item.Name = textbox.Text; });
			// If the combo does not list the item's model name, a non-empty name is passed to
			// Initialize instead; an empty name leaves the selection unchanged.
			mediator.BindKeyValueComboboxToProperty(cmbModelName, (combo, item) =>
			{
				if (cmbModelName.Contains(item.Model2DName))
				{
					combo.SelectItemByValue(item.Model2DName);
				}
				else
				{
					if (!string.IsNullOrEmpty(item.Model2DName))
					{
						cmbModelName.Initialize(item.Model2DName);
					}
				}
			}, (combo, item) =>
			{
				// The selected value is cast to string, so an unselected combo writes whatever
				// GetSelectedValue returns, possibly null.
				item.Model2DName = (string)combo.GetSelectedValue();
			});
			mediator.BindTextBoxToProperty(txtResultDirectory, (textbox, item) => { textbox.Text = item.Result2DDirectory; }, (textbox, item) => { item.Result2DDirectory = textbox.Text; });
			mediator.BindTextBoxToProperty(txtComment, (textbox, item) => { textbox.Text = item.Comment; }, (textbox, item) => { item.Comment = textbox.Text; });

			// Bind Numeric controls...
			mediator.BindNumericControlToProperty(numMinExchangeTimestep, (numericControl, item) => { numericControl.Value = item.MinimumExchangeTimestep; }, (numericControl, item) => { item.MinimumExchangeTimestep = (double?)numericControl.Value; });
			mediator.BindNumericControlToProperty(numMaxExchangeTimestep, (numericControl, item) => { numericControl.Value = item.MaximumExchangeTimestep; }, (numericControl, item) => { item.MaximumExchangeTimestep = (double?)numericControl.Value; });

			// Bind dropdown comboboxes...
			mediator.BindKeyValueComboboxToProperty(cmbExtranParameterSet, (combo, item) =>
			{
				// Both directions refresh the Extran display, so the read-only Hystem box and the
				// Extran dates follow the selected set.
				combo.SelectItemByValue(item.ExtranParameterSet);

				DisplayExtranInformation();
			}, (combo, item) =>
			{
				item.ExtranParameterSet = (string)combo.GetSelectedValue();

				DisplayExtranInformation();
			});

			// Bind checkboxes...
			mediator.BindDateTimeControlToProperty(dtSimulationStart, (picker, item) => { picker.Value = (item.SimulationStart ?? base.DateTimeNowMinutePrecision); }, (picker, item) => { item.SimulationStart = picker.Value; });
			// A null Start2DLater or OutputTimestepsActive is shown as unchecked.
			mediator.BindCheckBoxToProperty(chkStart2DLater, (checkBox, item) => { checkBox.Checked = (item.Start2DLater ?? false); }, (checkBox, item) => { item.Start2DLater = checkBox.Checked; });
			mediator.BindCheckBoxToProperty(chkOutputTimestepsActive, (checkBox, item) => { checkBox.Checked = (item.OutputTimestepsActive ?? false); }, (checkBox, item) => { item.OutputTimestepsActive = checkBox.Checked; });
			// The TimeSpan is shown as today plus the span and read back as time of day, e.g. 90
			// minutes shows as 01:30 and returns 01:30:00.
			mediator.BindDateTimeControlToProperty(dtOutputTimestep, (picker, item) => { picker.Value = DateTime.Today.Add(item.OutputTimestep); }, (picker, item) => { item.OutputTimestep = picker.Value.TimeOfDay; });

			// new DateTime(0) equals DateTime.MinValue, the same "no set" value used by the reset
			// paths.
			m_hystemParameterSet = null;
			m_extranStartTime = new DateTime(0);
			m_extranEndTime = new DateTime(0);
		}

		#endregion

		protected override void SelectDefaultItem()
		{
			// The default id must reach the mediator before it selects.
			m_mediator.DefaultItemId = this.DefaultItemId;
			m_mediator.SelectDefaultItem();
		}

		private void InitializeComboboxes()
		{
			// Fills the Extran combo with the ids of rows in the Extran parameter-set element.
			base.InitializeParameterSetIdsDropDown(cmbExtranParameterSet, He7StructureConstants.ExtranParameterSets.ELEMENT_NAME);
		}

		private IFogUniqueIdRowProviderDataset<IHe7Simulation2D> Dataset
		{
			// Assumes the base ParameterSet is an IHe7Simulation2DParameterSet; any other type
			// makes the cast throw.
			get { return ((IHe7Simulation2DParameterSet)base.ParameterSet).Dataset; }
		}

		#region Overriden methods...

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				// Order matters: the combos are filled and the dataset, default id and id length
				// are set before Initialize. Any exception is shown as an error message instead of
				// escaping OnLoad.
				base.OnLoad(e);

				InitializeComboboxes();

				m_mediator.DefaultItemId = this.DefaultItemId;
				m_mediator.Dataset = Dataset;
				m_mediator.MaxIdLength = base.ParameterSet.MaxIdLength;
				m_mediator.Initialize();

				string model2DName = null;
				if (m_mediator.CurrentItem != null)
				{
					model2DName = m_mediator.CurrentItem.Model2DName;
				}
				cmbModelName.Initialize(model2DName);

				UpdateControlEnabledState();
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		public override void OnActivated()
		{
			base.OnActivated();

			// Repeats the combo refresh done in OnLoad; unlike OnLoad, nothing here catches
			// exceptions.
			InitializeComboboxes();

			string model2DName = null;
			if (m_mediator.CurrentItem != null)
			{
				model2DName = m_mediator.CurrentItem.Model2DName;
			}
			cmbModelName.Initialize(model2DName);

			UpdateControlEnabledState();
		}

		#endregion

		#region Helper functions...

		private void UpdateExtranParameterSetValues()
		{
			// Reads the combo's displayed text, not the item's value; "<null>" matches the
			// NullValue set on the combo and counts as no set.
			string currentSet = cmbExtranParameterSet.Text;
			if (String.IsNullOrEmpty(currentSet) || currentSet == "<null>")
			{
				m_hystemParameterSet = null;
				m_extranStartTime = DateTime.MinValue;
				m_extranEndTime = DateTime.MinValue;
			}
			else
			{
				HystemExtran7Structure hctStructure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
				IFogElement element = hctStructure[He7StructureConstants.ExtranParameterSets.ELEMENT_NAME];
				string nameExtranSet = element.Fields[He7StructureConstants.ExtranParameterSets.EXTRAN_PARAM_ID].ESRIName;

				// Single quotes in the id are doubled for the where clause, e.g. a'b becomes
				// 'a''b'.
				IQueryFilter qf = GdbUtils.CreateQueryFilter(
					FOGCursor.MakeFieldsList(
						element,
						true,
						false,
						He7StructureConstants.ExtranParameterSets.EXTRAN_PARAM_ID,
						He7StructureConstants.ExtranParameterSets.SIMULATION_START,
						He7StructureConstants.ExtranParameterSets.SIMULATION_END,
						He7StructureConstants.ExtranParameterSets.HYSTEM_PARAMETER_SET,
						He7StructureConstants.ExtranParameterSets.REPORT_TIME_STEP),
					String.Format("{0} = '{1}'  ", nameExtranSet, currentSet.Replace("'", "''")));

				// Only the first matching row is read; the cursor is disposed when the block ends.
				using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element, qf, false))
				{

					// If no row matches, all three cached values are reset before the method
					// returns.
					if (!cursor.GetNext())
					{
						m_hystemParameterSet = null;
						m_extranStartTime = DateTime.MinValue;
						m_extranEndTime = DateTime.MinValue;
						return;
					}

					m_extranStartTime = Convert.ToDateTime(element.GetRowValue(cursor.CurrentRow, He7StructureConstants.ExtranParameterSets.SIMULATION_START));
					m_extranEndTime = Convert.ToDateTime(element.GetRowValue(cursor.CurrentRow, He7StructureConstants.ExtranParameterSets.SIMULATION_END));
					object hystemParameterSet = element.GetRowValue(cursor.CurrentRow, He7StructureConstants.ExtranParameterSets.HYSTEM_PARAMETER_SET);
					// A null Hystem value stays null; any other value is stored through ToString.
					m_hystemParameterSet = (hystemParameterSet == null) ? null : hystemParameterSet.ToString();
				}
			}
		}

		#endregion

		#region Event handlers...

		private void ButtonSimulationClick(object sender, EventArgs e)
		{
			try
			{
				// Refreshes the cache so the launch uses the current database values, not those
				// cached at the last display.
				UpdateExtranParameterSetValues();

				double offsetSecs = 0;
				if (chkStart2DLater.Checked)
				{
					// With a delayed start, the offset is the number of seconds from the Extran
					// start, e.g. Extran 10:00 and 2D start 10:30 give 1800. A 2D start before the
					// Extran start returns without launching or showing a message.
					DateTime twoDSimulationStart = dtSimulationStart.Value;
					if (twoDSimulationStart < m_extranStartTime)
					{
						return;
					}

					TimeSpan extranStart_To_2DStart = twoDSimulationStart - m_extranStartTime;
					offsetSecs = extranStart_To_2DStart.TotalSeconds;
				}

				Simulation2DManager simulation2DManager = new Simulation2DManager();
				// Without a delayed start the offset stays 0.
				simulation2DManager.StartSimulation(m_mediator.CurrentItem, m_extranStartTime, m_extranEndTime, offsetSecs);
			}
			catch (FogValidationException ex)
			{
				// Validation and simulation failures show as warnings, an abort as information,
				// and anything else as the full exception text.
				CommonUtils.ShowWarningMessage(this, ex.Message);
				return;
			}
			catch (FogSimulationException ex)
			{
				CommonUtils.ShowWarningMessage(this, ex.Message);
				return;
			}
			catch (OperationAbortedException ex)
			{
				CommonUtils.ShowInfoMessage(this, ex.Message);
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
				return;
			}
		}

		private void DisplayExtranInformation()
		{
			UpdateExtranParameterSetValues();

			// A missing Hystem set shows the MISSING text on yellow; a found one shows its name on
			// yellow-green.
			if (String.IsNullOrEmpty(m_hystemParameterSet))
			{
				txtHystemParameterSet.Text = Properties.Resources.MISSING;
				txtHystemParameterSet.BackColor = Color.Yellow;
			}
			else
			{
				txtHystemParameterSet.Text = m_hystemParameterSet;
				txtHystemParameterSet.BackColor = Color.YellowGreen;
			}

			// DateTimePicker rejects values below MinDate, so the reset value DateTime.MinValue is
			// shown as the picker's MinDate.
			dtExtranSimulationStart.Value = (dtExtranSimulationStart.MinDate > m_extranStartTime) ? dtExtranSimulationStart.MinDate : m_extranStartTime;
			dtExtranSimulationEnd.Value = (dtExtranSimulationEnd.MinDate > m_extranEndTime) ? dtExtranSimulationEnd.MinDate : m_extranEndTime;
		}

		#endregion

		#region Validation...

		private void ValidateControl()
		{
			// Every check below runs and marks its control, and the simulation button is enabled
			// only if all of them pass.
			m_errorProvider.Clear();

			IHe7Simulation2D parameters = m_mediator.CurrentItem;
			if (parameters == null)
			{
				buttonSimulation.Enabled = false;
				return;
			}

			bool isValid = true;

			// The model directory is Workspace2D joined with the model name plus the model
			// directory extension.
			string path = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, parameters.Model2DName + Properties.Resources.MODEL_DIR_EXTENSION);
			if (!Directory.Exists(path))
			{
				isValid = false;
				m_errorProvider.SetError(cmbModelName, String.Format(Properties.Resources.MODEL_DIRECTORY_DOES_NOT_EXIST, path));
			}

			if (String.IsNullOrEmpty(parameters.ExtranParameterSet))
			{
				isValid = false;
				m_errorProvider.SetError(cmbExtranParameterSet, Properties.Resources.EXTRAN_PARAMETER_SET_NOT_PROVIDED);
			}

			// Uses the Hystem value cached by the last lookup, not a fresh query. When both checks
			// fail, this message replaces the previous one on the same combo.
			if (String.IsNullOrEmpty(m_hystemParameterSet))
			{
				isValid = false;
				m_errorProvider.SetError(cmbExtranParameterSet, Properties.Resources.EXTRAN_PARAMETER_SET_DOES_NOT_REF_HYSTEM);
			}

			// Because of &&, a range check runs only if every earlier check passed, so its mark
			// appears only then.
			isValid = isValid && ValidateRange(numMinExchangeTimestep, parameters.MinimumExchangeTimestep, 0.0, 60.0);
			isValid = isValid && ValidateRange(numMaxExchangeTimestep, parameters.MaximumExchangeTimestep, 0.1, 60.0);
			// If either value is null the comparison is false; a null value has already failed its
			// range check.
			if (parameters.MaximumExchangeTimestep < parameters.MinimumExchangeTimestep)
			{
				isValid = false;
				m_errorProvider.SetError(numMaxExchangeTimestep, Properties.Resources.MAX_EXCHANGE_TIMESTEP_MUST_BE_GREATER_THAN_MIN_EXCHANGE_TIMESTEP);
			}



			if (String.IsNullOrEmpty(parameters.Result2DDirectory))
			{
				isValid = false;
				m_errorProvider.SetError(txtResultDirectory, Properties.Resources.RESULT_NAME_MUST_BE_SPECIFIED);
			}
			// Runs even when the directory is empty; a hit replaces the earlier message on the
			// same text box.
			var notAllowedChars = FileNameChecker.NotAllowed2dNameCharacters(parameters.Result2DDirectory);
			if (notAllowedChars.Count > 0)
			{
				isValid = false;
				m_errorProvider.SetError(txtResultDirectory, Properties.Resources.NAME_CONTAINS_INVALID_CHARACTERS + " " + String.Join(", ", notAllowedChars.ToArray()));
			}

			// A delayed start must lie between the Extran start and end inclusive; a null
			// SimulationStart compares false and passes.
			if ((parameters.Start2DLater == true) && (parameters.SimulationStart > m_extranEndTime || parameters.SimulationStart < m_extranStartTime))
			{
				m_errorProvider.SetError(dtSimulationStart, Properties.Resources.INVALID_2D_DELAYED_START_TIME);
				isValid = false;
			}

			if (parameters.OutputTimestepsActive == true)
			{
				// E.g. 00:00:00.5 is rejected, while 00:00:01 passes.
				if (parameters.OutputTimestep.TotalSeconds < 1.0)
				{
					m_errorProvider.SetError(dtOutputTimestep, Properties.Resources.OUTPUT_TIMESTEP_MUST_BE_AT_LEAST_ONE_SEC);
					isValid = false;
				}
			}

			buttonSimulation.Enabled = isValid;
		}

		private bool ValidateRange(Control control, double? value, double min, double max)
		{
			bool isValid = true;
			// Bounds are inclusive and null fails, e.g. 0.05 against 0.1..60 fails, while 60.0
			// passes.
			if ((value == null) || ((double)value < min) || ((double)value > max))
			{
				isValid = false;
				m_errorProvider.SetError(control, String.Format(Properties.Resources.VALUE_MUST_BE_IN_THE_RANGE, min, max));
			}

			return isValid;
		}

		#endregion

		private void btnTakeStartFromExtran_Click(object sender, EventArgs e)
		{
			try
			{
				UpdateExtranParameterSetValues();
				// With no set found, the start is DateTime.MinValue, which the picker rejects; the
				// exception is caught and shown below.
				dtSimulationStart.Value = m_extranStartTime;
				// Reports the picker to the item-controls mediator after this change made in code.
				m_mediator.ItemControlsMediator.OnControlUpdated(this.dtSimulationStart);
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		private void UpdateControlEnabledState()
		{
			// Does nothing without a current item, so the controls keep their last state.
			if (m_mediator.CurrentItem == null)
			{
				return;
			}

			// The delayed-start checkbox needs an Extran set; the start-time panel also needs
			// Start2DLater to be true.
			chkStart2DLater.Enabled = (m_mediator.CurrentItem.ExtranParameterSet != null);
			panelStart2DSimulationLater.Enabled = (m_mediator.CurrentItem.ExtranParameterSet != null) && (m_mediator.CurrentItem.Start2DLater == true);
		}


		#region IFogParameterControlHelpCode Members

		public FogHelpCodes HelpCode
		{
			// Fixed help code for this control.
			get { return FogHelpCodes.HelpCodeParametersSetting2D; }
		}

		#endregion

		#region ListControlMediator
		/// <summary>
		/// Forwards item switches and property edits to the parent, so its validation marks,
		/// simulation button and delayed-start controls follow each change.
		/// </summary>
		class He7Simulation2DControlMediator : FogParametersListToControlMediator<IHe7Simulation2D>
		{
			private He7Simulation2DControl m_parent;

			public He7Simulation2DControlMediator(He7Simulation2DControl parent)
			{
				m_parent = parent;
			}

			protected override void OnItemChanged(object sender, EventArgs e)
			{
				// The base handling runs first, so validation sees the current item and its values
				// after the change.
				base.OnItemChanged(sender, e);

				m_parent.ValidateControl();
				m_parent.UpdateControlEnabledState();
			}

			protected override void OnItemPropertyChanged(Object sender, EventArgs e)
			{
				base.OnItemPropertyChanged(sender, e);

				m_parent.ValidateControl();
				m_parent.UpdateControlEnabledState();
			}
		}
		#endregion
	}
}
