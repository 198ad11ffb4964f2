/*
 * Binds one curve setting object to a group box holding a line-style button. Assigning Settings
 * takes the box caption from the setting's Name and hands its Line to the button. Each Changed
 * event from the button writes the button's line back into the setting. Assigning null disables
 * the box and shows a fixed caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    partial class CurveInfoSettingControl : UserControl
    {
        public CurveInfoSettingControl()
        {
            InitializeComponent();
            // Starts in the disabled, unbound state until a caller assigns real settings.
            Settings = null;
        }

        private IFOGCurveInfoSetting m_settings;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGCurveInfoSetting Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                m_settings = value;

                if (m_settings != null)
                {
                    groupBoxSetting.Enabled = true;

                    groupBoxSetting.Text = m_settings.Name.Value;

                    lineCurveSetting.Settings = m_settings.Line;
                }
                else
                {
                    groupBoxSetting.Text = "Parameter";
                    groupBoxSetting.Enabled = false;
                }
            }
        }

        private void lineCurveSetting_Changed(object sender, EventArgs e)
        {
            m_settings.Line = lineCurveSetting.Settings;
        }
    }
}
