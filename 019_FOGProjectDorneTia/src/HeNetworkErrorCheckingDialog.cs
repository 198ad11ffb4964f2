/*
 * Lists each configurable validation definition of the structure's validators under a bold gray
 * row for its group, lets the user toggle its warning and error flags, and writes those flags back
 * to the definitions before storing them. Each definition row keeps its definition in Tag; group
 * header rows have no Tag, and every method that reads the grid uses that to tell the two apart.
 * The unique-id search is a two-step call: GetUniqueIdValidator records the matching validator in
 * FoundUniqueIdValidator as a side effect, and PreformFindingNotUniqueIds then runs that recorded
 * validator, so the lookup must always come first.
 */
namespace FOG.Project.DorneTia
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using FOG.Interfaces;
    using FOG.Project.Validation;
    using FOG.Common;
    using FOG.Common.ProgressBars;
    using FOG.Common.Properties;
    using ESRI.ArcGIS.Geodatabase;
    using System.Drawing;
    using System.Diagnostics;
	internal sealed partial class HeNetworkErrorCheckingDialog : StandardApplicationDialog
    {
        /// <summary>
        /// InitializeComponent must run before anything else because the grid and its columns are
        /// created there; structure is only stored here and first dereferenced in OnLoad.
        /// </summary>
        public HeNetworkErrorCheckingDialog(IFogStructure structure)
        {
            this.InitializeComponent();
            
            base.DialogHelpCode = FogHelpCodes.EditingParametersSystemErrorCheckingDialog;
            this.Structure = structure;
        }

        IFogStructure Structure { get; set; }

        /// <summary>
        /// Written only by GetUniqueIdValidator and read only by PreformFindingNotUniqueIds, which
        /// skips the read when the lookup found nothing.
        /// </summary>
        IFogLayerValidator FoundUniqueIdValidator { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // Cloned so that bolding and graying the group rows leaves the grid's default style
            // unchanged.
            var groupCellStyle = this.m_dataGrid.DefaultCellStyle.Clone();
            groupCellStyle.BackColor = Color.DarkGray;
            groupCellStyle.Font = new Font(groupCellStyle.Font, FontStyle.Bold);
            IFogValidators validators = this.Structure.Validators;
            foreach (string groupName in validators.GetAllGroups())
            {
                // The header row is created lazily, so a group with no configurable definitions
                // gets no header at all.
                DataGridViewRow groupRow = null;
                foreach (IFogValidationDefinition def in validators.GetGroupValidations(groupName))
                {
                    if(def.IsConfigurable)
                    {
                        if(groupRow == null)
                        {
                            groupRow = this.m_dataGrid.Rows[this.m_dataGrid.Rows.Add(groupName)];
                            groupRow.DefaultCellStyle = groupCellStyle;
                            groupRow.ReadOnly = true;
                        }
                        // The values follow the column order name, warning, error; the Tag link is
                        // what CopyValidatorsProperties and ChangesExist use to find the
                        // definition again.
                        DataGridViewRow row = this.m_dataGrid.Rows[this.m_dataGrid.Rows.Add(def.Text, def.IsObjectEditingWarningsOn, def.IsErrorLayerConstructionOn)];
                        row.Tag = def;
                    }
                }
            }
            // Rows are filled before the base load runs, so the grid is already populated when the
            // dialog is shown.
            base.OnLoad(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape and Return are routed through the button clicks, so their handlers set the
            // dialog result and store exactly as a mouse click would.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.btnClose.PerformClick();
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                this.m_btnOK.PerformClick();
                return;
            }
            base.OnKeyDown(e);
        }

        private void m_btnPerformChecking_Click(object sender, EventArgs e)
        {
            // The flags are stored only when the grid differs from the definitions; the error
            // check then runs whether or not anything was stored.
            if(ChangesExist())
            {
                this.CopyValidatorsProperties();
                this.Structure.Validators.Store();
            }


            this.Structure.Validators.ValidateForErrorChecking();
        }

        private bool ChangesExist()
        {
            foreach (DataGridViewRow row in this.m_dataGrid.Rows)
            {
                var value = row.Tag as IFogValidationDefinition;
                if (value != null)
                {
                    // Only flags marked configurable are compared, because the other cells are
                    // blanked out by the painter and are not meant to be edited.
                    if (value.IsErrorLayerConstructionConfigurable && value.IsErrorLayerConstructionOn != (bool)row.Cells[this.columnError.Index].Value)
                        return true;

                    if (value.IsObjectEditingWarningConfigurable && value.IsObjectEditingWarningsOn != (bool) row.Cells[this.columnWarning.Index].Value)
                        return true;
                }
            }           
            return false;
        }

        private void dataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // A row index of -1 is the column header row, which is always left to default
                // painting.
                if (e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == columnError.Index || e.ColumnIndex == columnWarning.Index)
                    {
                        var value = this.m_dataGrid.Rows[e.RowIndex].Tag as IFogValidationDefinition;
                        // Group rows have no definition, so their check boxes are hidden as well
                        // as the non-configurable ones.
                        if (value == null ||
                            (e.ColumnIndex == this.columnError.Index && !value.IsErrorLayerConstructionConfigurable) ||
                            (e.ColumnIndex == this.columnWarning.Index && !value.IsObjectEditingWarningConfigurable))
                        {
                            // Only the background is drawn, which hides the check box while
                            // keeping the selection highlight on the row.
                            e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                            e.Handled = true;
                            return;
                        }
                    }
                }
                e.Handled = false;
            }
            catch (Exception ex)
            {
                // Painting errors are traced and swallowed so a single bad cell does not stop the
                // grid from redrawing.
                Trace.WriteLine(ex.ToString());
            }
        }

        private void CopyValidatorsProperties()
        {
            foreach(DataGridViewRow row in this.m_dataGrid.Rows)
            {
                var value = row.Tag as IFogValidationDefinition;
                if(value != null)
                {
                    if (value.IsErrorLayerConstructionConfigurable)
                    {
                        // A cell value that the converter cannot read becomes false because false
                        // is passed as the fallback.
                        value.IsErrorLayerConstructionOn = FogValuesConverter.ToBoolean(row.Cells[this.columnError.Index].Value, false);
                    }
                    if (value.IsObjectEditingWarningConfigurable)
                    {
                        value.IsObjectEditingWarningsOn = FogValuesConverter.ToBoolean(row.Cells[this.columnWarning.Index].Value, false);
                    }
                }
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // With the dialog result set to OK, a modal dialog closes after this handler returns,
            // so the copy and the store both finish first.
            base.DialogResult = DialogResult.OK;
            this.CopyValidatorsProperties();
            this.Structure.Validators.Store();            
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Searches for items with not unique local ids.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFindNotUniqueLocalIds_Click(object sender, EventArgs e)
        {
            // The main face of the split button searches with the local validator; the drop-down
            // menu item searches with the global one.
            this.PreformFindingNotUniqueIds(this.GetLocalUniqueIdValidator());
        }

        private void miFindNotUniqueIds_Click(object sender, EventArgs e)
        {
            this.PreformFindingNotUniqueIds(this.GetGlobalUniqueIdValidator());
        }

        private IFogLayerValidationDefinition2 GetLocalUniqueIdValidator()
        {
            return this.GetUniqueIdValidator(false);
        }

        private IFogLayerValidationDefinition2 GetGlobalUniqueIdValidator()
        {
            return this.GetUniqueIdValidator(true);
        }

        /// <summary>
        /// Searches the validator.
        /// </summary>
        /// <param name="isGlobal">If set to <c>true</c> searches the global unique id validator. To identify a validator as global one FogUniqueIdValidatorAttribute is used 
        /// with IsGlobal property set to true</param>
        /// <returns>Validator with the search parameters (first one that is met).</returns>
        private IFogLayerValidationDefinition2 GetUniqueIdValidator(bool isGlobal)
        {
            // The search stops at the first validator whose type carries a
            // FogUniqueIdValidatorAttribute with a matching IsGlobal flag; it returns the owning
            // definition and records the validator. It returns null when none matches.
            foreach (IFogLayerValidationDefinition2 errorChecker in this.Structure.Network.ErrorCheckingItems.Definitions)
            {
                foreach (IFogLayerValidator validator in errorChecker.Validators)
                {
                    object[] attrs = validator.GetType().GetCustomAttributes(false);
                    if (attrs.Any(attribute => attribute is FogUniqueIdValidatorAttribute && ((FogUniqueIdValidatorAttribute)attribute).IsGlobal == isGlobal))
                    {
                        this.FoundUniqueIdValidator = validator;
                        return errorChecker;
                    }
                }
            }
            return null;
        }

        private void PreformFindingNotUniqueIds(IFogLayerValidationDefinition2 errorChecker)
        {
            // A null definition means no matching validator was found, and the method returns
            // without showing any message.
            if (errorChecker == null)
                return;
            try
            {
                ILayerValidationResult result;
                // The progress dialog is tied to this window's handle and is disposed before the
                // result message appears.
                using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(this.Handle.ToInt32()))
                {
                    // The validator whose attribute matched in GetUniqueIdValidator is run.
                    var validator = this.FoundUniqueIdValidator;
                    result = validator.ValidateLayer(null, progressBar);
                }

                // The message shows the definition's title, followed by the invalid item count
                // placed into the resource template.
                CommonUtils.ShowInfoMessage(this, errorChecker.Title + Environment.NewLine +
                                            String.Format("   " + Resources.FOUND_ITEMS_TEMPLATE + "\t", result.InvalidItemsCount));

            }
            catch (OperationAbortedException)
            {
                // A cancel from the progress dialog arrives as OperationAbortedException and is
                // reported as a user cancel, not as an error.
                CommonUtils.ShowInfoMessage(this, Resources.USER_CANCELED);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }
    }
}
