/*
 * Builds the result manager window in code and passes its controls to a logics object that does
 * the work. The constructor creates the controls, assigns them to a nested
 * ResultManagerDialogLogics, and initializes it with the project. OnLoad then calls the logics'
 * Load, and OnFormClosed disposes the logics. The nested class itself only defines the grid
 * columns, each tied to an IFogResultName property by an expression.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.Results
{
	/// <summary>
	/// Result manager window: the list of imported results of the current project, with import,
	/// delete and clear. The controls are wired to the project's result manager through
	/// FogResultManagerDialogLogics.
	/// </summary>
	internal sealed class FogResultManagerDialog : StandardApplicationDialog
	{
		#region class ResultManagerDialogLogics

		/// <summary>
		/// Specializes the shared logics for IFogResultName and supplies only the grid columns.
		/// </summary>
		private sealed class ResultManagerDialogLogics : FogResultManagerDialogLogics<IFogResultName>
		{
			public ResultManagerDialogLogics(Control parent)
				: base(parent)
			{
			}

			/// <summary>
			/// The current mark and the name can be edited; the other columns are read only.
			/// </summary>
			protected override void BindResultNameGridColumns()
			{
				AddColumn(new DataGridViewCheckBoxColumn { HeaderText = "Current", Width = 60 }, x => x.IsCurrent);
				AddColumn(new DataGridViewTextBoxColumn { HeaderText = "Name", Width = 140 }, x => x.Name);
				AddColumn(new DataGridViewTextBoxColumn { HeaderText = "Imported", Width = 120, ReadOnly = true }, x => x.ImportDate);
				AddColumn(new DataGridViewTextBoxColumn { HeaderText = "Result file", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill }, x => x.ResultFile);
			}

			/// <summary>
			/// A property expression such as x =&gt; x.Name selects the bound member; the column is
			/// bound through BindToColumn and then added to ResultNamesGrid, so columns appear in
			/// call order.
			/// </summary>
			private void AddColumn<TProperty>(DataGridViewColumn column, Expression<Func<IFogResultName, TProperty>> property)
			{
				m_resultNamesGrid.BindToColumn(column, property, null);
				ResultNamesGrid.Columns.Add(column);
			}
		}

		#endregion

		#region constructor

		public FogResultManagerDialog(ICalveNia project)
		{
			// The controls must exist before they are handed to the logics, and Initialize runs
			// only after all of them are assigned.
			InitializeControls();
			DialogHelpCode = FogHelpCodes.ResultManagerDialog;
			m_logics = new ResultManagerDialogLogics(this)
				{
					ImportButton = m_importButton,
					DeleteButton = m_deleteButton,
					ClearButton = m_clearButton,
					SetImportedResultCurrentCheckBox = m_setImportedResultCurrentCheckBox,
					ResultNamesGrid = m_resultNamesGrid
				};
			m_logics.Initialize(project);
		}

		#endregion

		#region form events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The logics load after the base OnLoad, once the form and its controls are set up.
			m_logics.Load();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			// Disposed after the base handlers run, so the logics outlive every FormClosed
			// subscriber.
			m_logics.Dispose();
		}

		#endregion

		#region controls

		private void InitializeControls()
		{
			SuspendLayout();
			Text = "Result manager";
			ClientSize = new Size(640, 320);
			MinimumSize = new Size(480, 240);
			FormBorderStyle = FormBorderStyle.Sizable;
			ShowInTaskbar = false;

			// Anchored on all four sides, so the grid grows with the window; MinimumSize stops it
			// shrinking below 480 by 240.
			m_resultNamesGrid = new DataGridView
				{
					Name = "resultNamesGrid",
					Location = new Point(8, 8),
					Size = new Size(624, 264),
					Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
					AllowUserToAddRows = false,
					AllowUserToDeleteRows = false,
					SelectionMode = DataGridViewSelectionMode.FullRowSelect,
					BackgroundColor = SystemColors.Window
				};
			m_setImportedResultCurrentCheckBox = new CheckBox
				{
					Name = "setImportedResultCurrentCheckBox",
					Text = "Load imported results",
					Location = new Point(8, 286),
					AutoSize = true,
					Anchor = AnchorStyles.Bottom | AnchorStyles.Left
				};
			// Buttons sit 80 pixels apart: the first spans 312 to 387 and the next starts at 392,
			// and all of them stay at the bottom right when the window is resized.
			m_importButton = CreateButton("importButton", "Import...", 312);
			m_deleteButton = CreateButton("deleteButton", "Delete", 392);
			m_clearButton = CreateButton("clearButton", "Clear", 472);
			var closeButton = CreateButton("closeButton", "Close", 552);
			// The Close button returns Cancel and is also triggered by Esc through CancelButton.
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Click += (sender, e) => Close();
			CancelButton = closeButton;

			Controls.AddRange(new Control[]
				{
					m_resultNamesGrid, m_setImportedResultCurrentCheckBox, m_importButton, m_deleteButton, m_clearButton, closeButton
				});
			ResumeLayout(false);
			// PerformLayout after ResumeLayout(false) applies the anchoring once, with every
			// control added.
			PerformLayout();
		}

		private static Button CreateButton(string name, string text, int left)
		{
			return new Button
				{
					Name = name,
					Text = text,
					Location = new Point(left, 282),
					Size = new Size(75, 25),
					Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
					UseVisualStyleBackColor = true
				};
		}

		#endregion

		#region fields

		private readonly ResultManagerDialogLogics m_logics;
		private DataGridView m_resultNamesGrid;
		private CheckBox m_setImportedResultCurrentCheckBox;
		private Button m_importButton;
		private Button m_deleteButton;
		private Button m_clearButton;

		#endregion
	}
}
