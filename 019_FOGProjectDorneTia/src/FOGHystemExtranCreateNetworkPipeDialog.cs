/*
 * Collects the settings for a new network pipe: a type, a diameter in millimetres and, optionally,
 * a start level, an end level and a slope. Any two of those three are held fixed and the third is
 * derived from them. The bit mask m_lock records which two are fixed. The TextChanged handlers
 * recompute the free value, the checkbox handlers rewrite the mask, and SetupControl brings the
 * checkboxes back in line with it. An OK close can be stopped by a warning when a level lies below
 * a manhole bottom, and afterwards the values are written back into the parameters object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    internal partial class FOGHystemExtranCreateNetworkPipeDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Read in the constructor and written back in OnFormClosed, only when the dialog ends with
        /// OK.
        /// </summary>
        private INewNetworkPathParameters m_parameters;
        /// <summary>
        /// Bits 0x1 start level, 0x2 end level and 0x4 slope mark the fixed quantities. The level
        /// handlers act only when the mask is exactly 3, 5 or 6, so a mask of 7 derives nothing.
        /// </summary>
        private int m_lock;

        /// <summary>
        /// Sloped pipe length used by every level/slope formula; the constructor replaces this
        /// default with TotalLength.
        /// </summary>
        private double m_length = 1.0;
        /// <summary>
        /// Kept for the below-bottom check in OnFormClosing; both stay null when the manhole list
        /// is empty.
        /// </summary>
        private double? m_fromManholeBottomLevel;
        private double? m_toManholeBottomLevel;
        /// <summary>
        /// Cleared while a level handler writes the slope, so nmSlope_TextChanged, if raised by
        /// that write, does not compute a level back from it.
        /// </summary>
        private bool m_spySlope = true;

        public FOGHystemExtranCreateNetworkPipeDialog(ICalveNia project, INewNetworkPathParameters parameters)
        {
            InitializeComponent();

            int precision = project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            this.nmEndLevel.Precision = this.nmLength.Precision = this.nmSlope.Precision = this.nmStartLevel.Precision = precision;

            m_parameters = parameters;
            // Index 0 is stored as type 1, and 300 is stored as a diameter of 0.3 in OnFormClosed.
            this.cmbPipeType.SelectedIndex = 0;
            this.numDiameter.Value = 300;

            m_length = m_parameters.TotalLength;
            this.nmLength.Value = m_length;

            //                           start end  slope
            m_lock |= 0x1; // start
            // Start and end are fixed and the slope is derived, matching the designer's initial
            // checkbox states.
            m_lock |= 0x2; // end

            IList<IManholeLevels> manholeLevelsList = m_parameters.ManholeLevelsCollection;
            if (manholeLevelsList.Count > 0)
            {
                IManholeLevels firstLevels = manholeLevelsList[0];
                IManholeLevels lastLevels = manholeLevelsList[manholeLevelsList.Count - 1];
                m_fromManholeBottomLevel = firstLevels.BottomLevel;
                // The start level is taken from the defined first-manhole bottom, else from a
                // non-NaN StartLevel in the parameters, else left empty; the same order applies to
                // the end level with the last manhole.
                if (firstLevels.IsBottomLevelDefined())
                {
                    this.nmStartLevel.Value = m_fromManholeBottomLevel;
                    this.chbStartLevel.Checked = true;
                }
                else if (!double.IsNaN(m_parameters.StartLevel))
                {
                    this.nmStartLevel.Value = m_parameters.StartLevel;
                    this.chbStartLevel.Checked = true;
                }
                else
                {
                    this.nmStartLevel.Value = null;
                }
                m_toManholeBottomLevel = lastLevels.BottomLevel;
                if (lastLevels.IsBottomLevelDefined())
                {
                    this.nmEndLevel.Value = m_toManholeBottomLevel;
                    this.chbEndLevel.Checked = true;
                }
                else if (!double.IsNaN(m_parameters.EndLevel))
                {
                    this.nmEndLevel.Value = m_parameters.EndLevel;
                    this.chbEndLevel.Checked = true;
                }
                else
                {
                    this.nmEndLevel.Value = null;
                }

            }

            this.DialogHelpCode = FogHelpCodes.FOGHystemExtran_NewPipeDialogHelpCode;



        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Cancel or any other result leaves the parameters untouched.
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }
            if (m_parameters != null)
            {
                m_parameters.Type = (short)(this.cmbPipeType.SelectedIndex + 1);
                // The diameter is entered in millimetres and stored in metres, so 300 becomes 0.3.
                // An empty or non-positive entry is stored as NaN.
                if (this.numDiameter.Value != null && this.numDiameter.DoubleValue > 0.0)
                {
                    m_parameters.Diameter = this.numDiameter.DoubleValue * 0.001;
                }
                else
                {
                    m_parameters.Diameter = double.NaN;
                }
                // Both levels must be filled; otherwise StartLevel and EndLevel keep their
                // incoming values.
                if (this.chcLevels.Checked && this.nmEndLevel.Value != null && this.nmStartLevel.Value != null)
                {
                    m_parameters.StartLevel = this.nmStartLevel.DoubleValue;
                    m_parameters.EndLevel = this.nmEndLevel.DoubleValue;
                }
            }
        }


        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Checked only for a user OK close with levels enabled. For example, a first-manhole
            // bottom of 10.0 with a start level of 9.8 triggers the question.
            if (!e.Cancel && e.CloseReason == CloseReason.UserClosing
                && this.chcLevels.Checked && this.DialogResult == DialogResult.OK &&
                ((m_fromManholeBottomLevel != null && m_fromManholeBottomLevel.Value > this.nmStartLevel.DoubleValue) ||
                (m_toManholeBottomLevel != null && m_toManholeBottomLevel.Value > this.nmEndLevel.DoubleValue)))
            {
                if (DialogResult.No == MessageBox.Show(this, Properties.Resources.WARNING_LEVEL_IS_LOWER_THAN_MANHOLE_LEVEL_SAVE_QUESTION,
                                                       Common.Properties.Resources.WARNING_CAPTION, 
                                                       MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Warning))
                {
                    // No keeps the dialog open, and FormClosed is not raised, so nothing is
                    // written back.
                    e.Cancel = true;
                }
            }
        }

        private void bttCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bttCreate_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void chcLevels_CheckedChanged(object sender, EventArgs e)
        {
            // Bits are only added here, never removed.
            this.grpLevels.Enabled = this.chcLevels.Checked;
            if (this.chbStartLevel.Checked)
            {
                m_lock |= 0x1;
            }
            if (this.chbEndLevel.Checked)
            {
                m_lock |= 0x2;
            }
            if (this.chbSlope.Checked)
            {
                m_lock |= 0x4;
            }
        }

        #region level changed

        private void nmStartLevel_TextChanged(object sender, EventArgs e)
        {
            m_spySlope = false;
            if (m_lock == 0x3) // end and start
            {
                // Gives the slope in percent as the level difference over the horizontal run
                // √(L²−d²). For L 5, start 10 and end 7: d is 3, the run is 4, and the slope is
                // 75. The difference must be smaller in magnitude than the length to give a finite
                // result.
                double levelDiff = this.nmStartLevel.DoubleValue - this.nmEndLevel.DoubleValue;
                this.nmSlope.Value = 100.0 * levelDiff / Math.Sqrt(m_length * m_length - levelDiff * levelDiff);
            }
            else if (m_lock == 0x5) // slope and start
            {
                // Inverse of the slope formula, where the drop is i·L/√(i²+1). For slope 75: i is
                // 0.75, √1.5625 is 1.25, and the drop is 0.75·5/1.25 = 3, so a start of 10 gives
                // an end of 7.
                double inclination = this.nmSlope.DoubleValue / 100.0;

                this.nmEndLevel.Value = this.nmStartLevel.DoubleValue - inclination * m_length / Math.Sqrt(inclination * inclination + 1);
            }
            m_spySlope = true;
        }

        private void nmEndLevel_TextChanged(object sender, EventArgs e)
        {
            m_spySlope = false;
            if (m_lock == 0x3) // start and end
            {
                double levelDiff = this.nmStartLevel.DoubleValue - this.nmEndLevel.DoubleValue;
                this.nmSlope.Value = 100.0 * levelDiff / Math.Sqrt(m_length * m_length - levelDiff * levelDiff);
            }
            else if (m_lock == 0x6) // slope and end
            {
                double inclination = this.nmSlope.DoubleValue / 100.0;

                this.nmStartLevel.Value = this.nmEndLevel.DoubleValue + inclination * m_length / Math.Sqrt(inclination * inclination + 1);
            }
            m_spySlope = true;
        }

        private void nmSlope_TextChanged(object sender, EventArgs e)
        {
            // Recomputes only on user or direct calls, not while a level handler is writing the
            // slope.
            if (m_spySlope)
            {
                double inclination = this.nmSlope.DoubleValue / 100.0;
                if (m_lock == 0x6) // slope and end level
                {
                    this.nmStartLevel.Value = this.nmEndLevel.DoubleValue + inclination * m_length / Math.Sqrt(inclination * inclination + 1);
                }
                else if (m_lock == 0x5) // slope and start level
                {
                    this.nmEndLevel.Value = this.nmStartLevel.DoubleValue - inclination * m_length / Math.Sqrt(inclination * inclination + 1);
                }
            }
        }
        #endregion        

        private void chbStartLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chbStartLevel.Checked)
            {
                m_lock |= 0x1;
                // Re-runs the level handler so the derived value follows the newly fixed start
                // level.
                nmStartLevel_TextChanged(this.nmStartLevel, EventArgs.Empty);
            }
            else
            {
                // The mask is replaced rather than cleared by one bit, so end and slope become the
                // two fixed quantities.
                m_lock = 6;
            }
            this.nmStartLevel.Editable = this.chbStartLevel.Checked;
            // CheckedChanged fires only on an actual change, so this recursion settles. For
            // example, mask 6 re-checks chbSlope, whose handler recomputes the start level and
            // calls SetupControl again.
            SetupControl();
        }

        private void chbEndLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chbEndLevel.Checked)
            {
                m_lock |= 0x2;
                nmEndLevel_TextChanged(this.nmEndLevel, EventArgs.Empty);
            }
            else
            {
                m_lock = 5;
            }
            this.nmEndLevel.Editable = this.chbEndLevel.Checked;
            SetupControl();
        }

        private void chbSlope_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chbSlope.Checked)
            {
                m_lock |= 0x4;
                nmSlope_TextChanged(this.nmSlope, EventArgs.Empty);
            }
            else
            {
                m_lock = 3;
            }
            this.nmSlope.Editable = this.chbSlope.Checked;
            SetupControl();
        }

        private void SetupControl()
        {
            // For masks 3, 5 and 6, the derived quantity's box is unchecked and disabled, and the
            // user frees it by unchecking one of the two fixed boxes. Any other value, including
            // 7, leaves the boxes unchanged.
            switch (m_lock)
            {
                case 0:
                    this.chbStartLevel.Checked = this.chbEndLevel.Checked = this.chbSlope.Checked = false;
                    this.chbStartLevel.Enabled = this.chbEndLevel.Enabled = this.chbSlope.Enabled = true;
                    break;
                case 1:
                    this.chbStartLevel.Enabled = this.chbStartLevel.Checked = true;
                    this.chbEndLevel.Checked = this.chbSlope.Checked = false;
                    this.chbEndLevel.Enabled = this.chbSlope.Enabled = true;
                    break;
                case 2:
                    this.chbEndLevel.Enabled = this.chbEndLevel.Checked = true;
                    this.chbStartLevel.Checked = this.chbSlope.Checked = false;
                    this.chbStartLevel.Enabled = this.chbSlope.Enabled = true;
                    break;
                case 3:
                    this.chbStartLevel.Checked = this.chbEndLevel.Checked = true;
                    this.chbStartLevel.Enabled = this.chbEndLevel.Enabled = true;
                    this.chbSlope.Enabled = this.chbSlope.Checked = false;
                    break;
                case 4:
                    this.chbSlope.Enabled = this.chbSlope.Checked = true;
                    this.chbStartLevel.Checked = this.chbEndLevel.Checked = false;
                    this.chbStartLevel.Enabled = this.chbEndLevel.Enabled = true;
                    break;
                case 5:
                    this.chbStartLevel.Enabled = this.chbStartLevel.Checked = this.chbSlope.Checked = this.chbSlope.Enabled = true;
                    this.chbEndLevel.Enabled = this.chbEndLevel.Checked = false;
                    break;
                case 6:
                    this.chbEndLevel.Enabled = this.chbEndLevel.Checked = this.chbSlope.Checked = this.chbSlope.Enabled = true;
                    this.chbStartLevel.Enabled = this.chbStartLevel.Checked = false;
                    break;
                default:
                    break;
            }
        }

        private void FOGHystemExtranCreateNetworkPipeDialog_Load(object sender, EventArgs e)
        {

        }
    }

    
}
