/*
 * Dialog that edits the background color, its opacity and the border of an area setting, working
 * on a copy. The Settings setter keeps the passed object in m_backupSettings and copies it. It
 * loads the copy's BackColor into the color picker and the opacity spinner, and binds the copy's
 * Border to lineSettingBorder. Handlers update the copy and repaint the example panel. OK calls
 * AssignTo on the kept object with the copy, while Cancel just closes.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal partial class OpacityAreaSettingForm : BaseSettingForm
    {
        /// <summary>
        /// Working copy edited by the handlers and drawn in the example panel; null until Settings
        /// is assigned.
        /// </summary>
        private IFOGAreaSetting m_settings;

        public OpacityAreaSettingForm()
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public IFOGAreaSetting Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                m_backupSettings = value as IBaseSetting;

                m_settings = m_backupSettings.Copy() as IFOGAreaSetting;

                // ForeColor and RadiusSymbol of the copy are carried along but not shown in any
                // control.
                if (m_settings != null)
                {
                    int opacity;

                    Color color = m_settings.BackColor.Color;

                    opacity = color.A;
                    int red = color.R;
                    int green = color.G;
                    int blue = color.B;

                    // The picker gets an opaque color built from red, green and blue only; alpha
                    // goes to the spinner, whose 0-255 range fits it.
                    ColorControl.Color = Color.FromArgb(red, green, blue);

                    numOpacity.Value = opacity;

                    // The border button is bound to the copy's Border child rather than to the
                    // original's.
                    lineSettingBorder.Settings = m_settings.Border;
                }
            }
        }

        private void ColorControl_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_settings != null)
                {
                    Color color = ColorControl.Color;

                    // Keeps the copy's current alpha, so picking a new color does not reset the
                    // opacity.
                    byte alfa = m_settings.BackColor.Color.A;
                    byte red = color.R;
                    byte green = color.G;
                    byte blue = color.B;

                    m_settings.BackColor.Color = Color.FromArgb(alfa, red, green, blue);
                }
            }
            catch (Exception)
            {
            }
            // Outside the try, so the preview repaints even when the update failed.
            panelExample.Refresh();
        }

        /// <summary>
        /// Only repaints the preview.
        /// </summary>
        private void lineSettingBorder_Changed(object sender, EventArgs e)
        {
            panelExample.Refresh();
        }

        /// <summary>
        /// Replaces BackColor's alpha with the spinner value and keeps its red, green and blue. The
        /// byte cast is lossless within the 0-255 range.
        /// </summary>
        private void numOpacity_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_settings != null)
                {
                    byte alfa = (byte) numOpacity.Value;
                    byte red, green, blue;

                    red = m_settings.BackColor.Color.R;
                    green = m_settings.BackColor.Color.G;
                    blue = m_settings.BackColor.Color.B;

                    m_settings.BackColor.Color = Color.FromArgb(alfa, red, green, blue);
                }
            }
            catch (Exception)
            {
            }
            panelExample.Refresh();
        }

        /// <summary>
        /// Calls AssignTo on the originally passed object with the edited copy, then closes with
        /// OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_backupSettings.AssignTo(m_settings);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes without calling AssignTo, so the passed object is not changed by this form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Draws the copy in the rectangle from PrepareSettingDemoPanel; drawing errors are
        /// ignored.
        /// </summary>
        private void panelExample_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle rectangle = PrepareSettingDemoPanel(panelExample);

                ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);

                drawer.DrawRectangle(rectangle, Settings);
            }
            catch (Exception)
            {
            }
        }
    }
}
