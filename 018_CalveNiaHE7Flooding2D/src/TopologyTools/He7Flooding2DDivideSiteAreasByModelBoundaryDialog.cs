/*
 * Gathers the user's choices for dividing site areas by model boundaries into a
 * He7SiteAreaDividerByElementParameters object, whose division element is set once at construction
 * to the 2D boundaries element. On load, the selected-only option is offered only when the
 * catchments element has a selection. When the dialog closes with OK, the control values are
 * copied into Parameters and validated, and any failure keeps the dialog open. Callers read
 * Parameters after an OK result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.Catchment;
using FOG.Project.HystemExtran7.Catchment.Division;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    internal partial class He7Flooding2DDivideSiteAreasByModelBoundaryDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Used to check the catchment selection and to look up the roads, greens and waters
        /// elements; the division element comes from the 2D structure context instead.
        /// </summary>
        private readonly IFogStructure m_structure;

        /// <summary>
        /// Constructor
        /// </summary>
        public He7Flooding2DDivideSiteAreasByModelBoundaryDialog(IFogStructure structure)
        {
            m_structure = structure;
            InitializeComponent();
            // Created before any load or close handling, so UpdateParameters can always write into
            // it.
            Parameters = new He7SiteAreaDividerByElementParameters
            {
                DivisionElement = Fog2DStructureContext.Instance.Structure[
                    Flooding2DStructureConstants.Boundaries.ELEMENT_NAME],
            };

            DialogHelpCode = FogHelpCodes.TopologyDialog;
        }

        public He7SiteAreaDividerByElementParameters Parameters { get; private set; }

        #region Overrides of FormBaseEx<EventHandler>
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Enabled and Checked are tied together, so with no selection the box is disabled and
            // unchecked and UseSelectedDevisionAreasOnly ends up false.
            chkSelectedBoundariesOnly.Enabled = m_structure[StructureConstants.Catchments.ELEMENT_NAME].IsExistSelection;
            chkSelectedBoundariesOnly.Checked = chkSelectedBoundariesOnly.Enabled;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close updates and validates; a cancelled close leaves Parameters
            // untouched.
            if (DialogResult == DialogResult.OK)
            {
                try
                {
                    // Must run before Validate so the check sees the current control values.
                    UpdateParameters();
                    Parameters.Validate();
                }
                catch (FogValidationException ex)
                {
                    // Keeps the dialog open so the user can correct input; pressing OK again
                    // re-runs UpdateParameters.
                    e.Cancel = true;
                    CommonUtils.ShowWarningMessage(this, ex.Message);
                }
                catch (Exception ex)
                {
                    // Any other exception is shown and the close is cancelled, so the dialog
                    // stays open and the caller never receives unvalidated parameters.
                    e.Cancel = true;
                    CommonUtils.ShowErrorMessage(this, ex.ToString());
                }
            }
            base.OnClosing(e);
        }
        #endregion

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void UpdateParameters()
        {
            // An empty numeric field gives a MinimalArea of 0.
            Parameters.MinimalArea = nmMinimalArea.Value != null
                                         ? (double)nmMinimalArea.Value
                                         : 0d;
            Parameters.UseCurrentMapExtent = chkApplyForVisibleExtent.Checked;
            Parameters.UseSelectedDevisionAreasOnly = chkSelectedBoundariesOnly.Checked;
            // Needed because a close can be attempted several times; without clearing, a rejected
            // OK and then a second OK with Streets checked would add the roads element twice.
            Parameters.SiteAreaElements.Clear();
            if (chkStreets.Checked)
                Parameters.SiteAreaElements.Add(m_structure[He7StructureConstants.Roads.ELEMENT_NAME]);
            if (chkGreenAreas.Checked)
                Parameters.SiteAreaElements.Add(m_structure[He7StructureConstants.Greens.ELEMENT_NAME]);
            // The natural-areas box maps to the waters element.
            if (chkNaturalAreas.Checked)
                Parameters.SiteAreaElements.Add(m_structure[He7StructureConstants.Waters.ELEMENT_NAME]);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Set explicitly so OnClosing sees OK and runs the update and validation.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bttCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
