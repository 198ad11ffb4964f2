/*
 * A dialog that gathers the settings for snapping pipes to manholes: the mode (ends or straight
 * line), the type (logical or spatial), a distance, and whether to work on the selected pipes
 * only. The caller reads the results from the public properties after the dialog closes with OK.
 * Choosing spatial requires a distance greater than zero. The OK handler holds the form open with
 * DialogResult.None until that check passes.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using FOG.Common;
using System.Reflection;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.Network
{
    [Obfuscation( Exclude = true )]
    internal partial class SnappingPipeToManholeForm : StandardApplicationDialog
    {

        public SnappingPipeToManholeForm(bool checkBoxSelectedPipeEnable)
        {

            InitializeComponent();
            
            // The check box is both ticked and enabled from the argument, so when selection can't
            // be used it shows unticked and can't be changed.
            this.chbSelectedPipes.Checked = this.chbSelectedPipes.Enabled = checkBoxSelectedPipeEnable;
            
            // The handlers are attached after InitializeComponent, so the designer's initial check
            // on rbLogical does not run them. SnappingType keeps its enum default until the user
            // changes the type.
            rbLogical.CheckedChanged += new EventHandler(rbtnLogically_CheckedChanged);
            rbSpatial.CheckedChanged += new EventHandler(rbtnSpatially_CheckedChanged);
            
            // Logical starts checked, so the distance box starts disabled to match.
            nmDistance.Enabled = false;

            this.DialogHelpCode = FogHelpCodes.ToolNetgpSnappingPipeToManhole;
        }
        
        #region Properties

        public bool SelectedPipe {get; set; }
        
        public PipeSnappingMode SnappingMode {get; private set;}

        public PipeSnappingType SnappingType {get; private set;}

        /// <summary>
        /// This reads the control directly, so it returns whatever is in the box even when the
        /// logical type is chosen.
        /// </summary>
        public double Distance {
            get { return this.nmDistance.DoubleValue; }
        }
        
        #endregion

        #region Handlers

        /// <summary>
        /// Switching type unchecks one radio button and checks the other, which fires both
        /// handlers. Each computes the same enabled state and type, so their order doesn't matter.
        /// </summary>
        private void rbtnSpatially_CheckedChanged(object sender, EventArgs e)
        {
            nmDistance.Enabled = this.rbSpatial.Checked;
            SnappingType = this.rbSpatial.Checked ? PipeSnappingType.Spatial : PipeSnappingType.Logic;
        }

        private void rbtnLogically_CheckedChanged(object sender, EventArgs e)
        {
            nmDistance.Enabled = !this.rbLogical.Checked;
            SnappingType = this.rbLogical.Checked ? PipeSnappingType.Logic : PipeSnappingType.Spatial;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Mode and SelectedPipe are stored before validation, so they are updated even when a
            // spatial distance is then rejected.
            this.SnappingMode = this.rbSnappingEnds.Checked ? PipeSnappingMode.Ends : PipeSnappingMode.Straight; 
            this.SelectedPipe = this.chbSelectedPipes.Checked;
            if (this.rbSpatial.Checked)
            {
                // btnOk carries DialogResult.OK from the designer. Resetting it to None keeps the
                // form open, and only the valid branch below sets OK again. With the logical type
                // the OK result stands and the form closes.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                if (nmDistance.Value == null)
                {
                    DialogResult questionResult = CommonUtils.ShowWarningMessage(this, Resources.WARNING_VALUE_OF_DISTANCE_MUST_BE_SPECIFIED);
                    if (questionResult == DialogResult.OK)
                    {
                        nmDistance.Focus();
                        nmDistance.Select();
                    }
                }
                else if (nmDistance.DoubleValue <= 0)
                {
                    // The control's Min is double.MinValue, so values such as 0 or -5 can be typed
                    // in and are rejected only here.
                    DialogResult questionResult = CommonUtils.ShowWarningMessage(this, Resources.WARNING_INPUT_DISTANCE_MUST_BE_GREATER_THEN_ZERO);
                    if (questionResult == DialogResult.OK)
                    {
                        nmDistance.Focus();
                        nmDistance.Select();
                        nmDistance.SelectAll();
                    }
                }
                else
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        private void btnHelp_Click(object sender, EventArgs e) {
            ShowHelp();
        }

        #endregion


    }
}
