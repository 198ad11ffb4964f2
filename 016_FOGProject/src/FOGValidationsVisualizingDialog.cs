/*
 * Lists the failing validation results, one row each, with a checkbox in the third column that
 * starts checked. Only Notification rows have an editable checkbox, and Keep All and Keep None
 * change only those rows. OK writes each checkbox back, so a checked row gets Validated false and
 * an unchecked row gets Validated true. Closing the dialog any other way leaves the results
 * unchanged.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Simple dialog for visualizing validation results list.
	/// <seealso cref="IFogValidationResult"/>
	/// </summary>
	internal partial class FOGValidationsVisualizingDialog 
		: StandardApplicationDialog
	{
		#region ctor
		public FOGValidationsVisualizingDialog()
		{
			InitializeComponent();

			// Selects the help topic that ShowHelp opens from btnHelp.
			base.DialogHelpCode = FogHelpCodes.ValidationWarningDialog;
		}
		#endregion

		#region Public interface
		/// <summary>
		/// Initialize dialog with list of validation messages
		/// </summary>
		/// <param name="validationResults">Validation results - <see cref="IFogValidationResult"/> instances</param>
		public void Initialize(IList<IFogValidationResult> validationResults)
		{
			this.dvResults.Rows.Clear();

			foreach (IFogValidationResult validationResult in validationResults)
			{
				// IsValidResult skips null and already validated results, so every row listed has
				// Validated false.
				if( !FOGValidationResult.IsValidResult( validationResult ) )
				{
					DataGridViewRow row = new DataGridViewRow();
					row.CreateCells( this.dvResults );
				
					// The third cell is therefore checked initially for every row.
					row.SetValues(new object[] { validationResult.Caption, validationResult.Message, validationResult.Validated == false });
					// Warning, Error and Nothing rows cannot be toggled.
					row.Cells[2].ReadOnly = (validationResult.ValidationResultType != FogValidationResultTypes.Notification);
					row.Cells[1].Style.WrapMode = DataGridViewTriState.True;
					// The result is kept in Tag so that btnOK_Click can write the decision back to
					// it.
					row.Tag = validationResult;
					this.dvResults.Rows.Add(row);
				}
			}

            this.dvResults.AutoResizeRows( DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders );
		}

		/// <summary>
		/// Number of validation messages in visualizing list
		/// </summary>
		public int ValidationCount
		{
			get
			{
				return this.dvResults.Rows.Count;
			}
		}
		#endregion

		#region Event handlers

		private void btnOK_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in dvResults.Rows)
			{
				IFogValidationResult validation = row.Tag as IFogValidationResult; 
				if (validation != null)
				{
					// For example, a Notification row the user unchecked gets Validated true.
					validation.Validated = (bool)row.Cells[2].Value == false;
				}
			}

			DialogResult = DialogResult.OK;

			Close();
		}


		private void btnKeepAll_Click(object sender, EventArgs e)
		{
			foreach( DataGridViewRow row in this.dvResults.Rows )
			{
				// Read-only rows keep their checked state.
				if( row.Cells[2].ReadOnly == false )
					row.Cells[2].Value = true;
			}
		}


		private void btnKeepNone_Click(object sender, EventArgs e)
		{
			foreach( DataGridViewRow row in this.dvResults.Rows )
			{
				if( row.Cells[2].ReadOnly == false )
					row.Cells[2].Value = false;
			}
		}
		#endregion

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }
	}
}
