/*
 * Dialog that edits a gradient area setting on a copy rather than on the object passed in. The
 * Settings setter keeps the passed object in m_backupSettings and edits a Copy() of it. It also
 * loads the two colors and a shared opacity into the controls. Each control handler writes its
 * part back into the copy and repaints the example panel, which draws the copy through
 * SimpleGraphicsDrawer. OK calls AssignTo on the kept object with the copy and closes; Cancel
 * closes without touching either object.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal partial class GradientAreaSettingForm : BaseSettingForm
    {
        /// <summary>
        /// The working copy that every handler edits and the example panel draws; it is null until
        /// Settings is assigned.
        /// </summary>
        private IFOGGradientAreaSetting m_settings;

        public GradientAreaSettingForm()
        {
            InitializeComponent();
        }

        #region Eigenschaften

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public IFOGGradientAreaSetting Settings
        {
            get 
            {
                return m_settings;
            }
            set
            {
                m_backupSettings = value as IBaseSetting;

                m_settings = m_backupSettings.Copy() as IFOGGradientAreaSetting;

                // When the copy is not a gradient area setting, the controls keep whatever they
                // showed before.
                if (m_settings == null)
                    return;

                int opacity;

                Color from = m_settings.FromColor.Color;

                opacity = from.A;
                int fromRed = from.R;
                int fromGreen = from.G;
                int fromBlue = from.B;

                Color to = m_settings.ToColor.Color;

                int opacity2 = to.A;

                int toRed = to.R;
                int toGreen = to.G;
                int toBlue = to.B;

                // The pickers get only red, green and blue, and the three-argument FromArgb makes
                // them opaque; alpha goes to the spinner instead.
                ctrlColorTop.Color = Color.FromArgb(fromRed, fromGreen, fromBlue);

                ctrlColorBottom.Color = Color.FromArgb(toRed, toGreen, toBlue);

                // One spinner serves both colors, so it shows the larger alpha: From alpha 128 and
                // To alpha 200 show 200. If this changes the spinner's value, its ValueChanged
                // handler runs and sets both colors' alpha to 200.
                numOpacity.Value = Math.Max(opacity, opacity2);
            }
        }
        #endregion

        #region Click-Methoden

        /// <summary>
        /// Keeps the copy's current start alpha and takes only red, green and blue from the picker.
        /// </summary>
        private void ctrlColorTop_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_settings != null)
                {
                    Color color = ctrlColorTop.Color;
                    byte alfa = m_settings.FromColor.Color.A;
                    byte red = color.R;
                    byte green = color.G;
                    byte blue = color.B;
                    
                    m_settings.FromColor.Color = Color.FromArgb(alfa, red, green, blue);
                }
            }
            catch (Exception)
            {
            }
            // Placed outside the try, so the preview repaints even when the update threw.
            panelExample.Refresh();
        }

        /// <summary>
        /// Same as the top color, applied to ToColor: the stored alpha stays and the picker
        /// supplies red, green and blue.
        /// </summary>
        private void ctrlColorBottom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_settings != null)
                {
                    Color color = ctrlColorBottom.Color;
                    byte alfa = m_settings.ToColor.Color.A;
                    byte red = color.R;
                    byte green = color.G;
                    byte blue = color.B;

                    m_settings.ToColor.Color = Color.FromArgb(alfa, red, green, blue);
                }
            }
            catch(Exception)
            {
            }
            panelExample.Refresh();
        }

        /// <summary>
        /// Applies one alpha to both ends of the gradient and keeps each color's red, green and
        /// blue. The designer limits the spinner to 0-255, so the byte cast keeps the value intact.
        /// </summary>
        private void numOpacity_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_settings != null)
                {
                    byte alfa = (byte) numOpacity.Value;
                    byte red, green, blue;

                    red = m_settings.FromColor.Color.R;
                    green = m_settings.FromColor.Color.G;
                    blue = m_settings.FromColor.Color.B;
                    m_settings.FromColor.Color = Color.FromArgb(alfa, red, green, blue);

                    red = m_settings.ToColor.Color.R;
                    green = m_settings.ToColor.Color.G;
                    blue = m_settings.ToColor.Color.B;
                    m_settings.ToColor.Color = Color.FromArgb(alfa, red, green, blue);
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
        /// Only closes; this form leaves the passed object unchanged and the copy is dropped.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        #endregion

        /// <summary>
        /// PrepareSettingDemoPanel supplies the rectangle, and the copy returned by Settings styles
        /// it; any drawing exception is ignored.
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
