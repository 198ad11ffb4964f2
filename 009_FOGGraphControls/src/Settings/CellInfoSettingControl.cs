/*
 * Edits one cell-info setting through a group box. Assigning Settings copies the setting's
 * visibility, length limit and precision into the controls. Each control event writes its change
 * straight back into that same object, with no copy and no undo. While no setting is attached, the
 * group box is disabled, so the write-back handlers are not reached through user input.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Steuerelement für die Einstellungen der Textanzeige einer Zelle.
    /// </summary>
    internal partial class CellInfoSettingControl : UserControl
    {
        private FOG.Interfaces.Settings.IFOGCellInfoSetting m_settings;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CellInfoSettingControl()
        {
            InitializeComponent();
            // Starts detached, which disables the group and shows the placeholder caption.
            Settings = null;
        }


        /// <summary>
        /// Schnittstelle
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FOG.Interfaces.Settings.IFOGCellInfoSetting Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                // Stored before the controls are updated, because updating them can raise their
                // change events, whose handlers write into m_settings; those writes then land in
                // the new object and only repeat its own values.
                m_settings = value;

                if (m_settings != null)
                {
                    groupBoxSetting.Enabled = true;
                    groupBoxSetting.Text = m_settings.Name.Value;

                    checkBoxIsVisible.Checked = m_settings.IsVisible.Value;

                    numTextSize.Value = m_settings.RestrictLength.Value;
                    numPrecision.Value = m_settings.Precision.Value;
                }
                else
                {
                    groupBoxSetting.Text = "Parameter";
                    groupBoxSetting.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Aktiviert oder deaktiviert die Eingabe der Nachkommastellen.
        /// </summary>
        public bool PrecisionEnabled
        {
            get
            {
                return numPrecision.Enabled;
            }
            set
            {
                numPrecision.Enabled = value;
            }
        }

        private void checkBoxIsVisible_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.IsVisible.Value = checkBoxIsVisible.Checked;
        }

        private void numTextSize_TextChanged(object sender, EventArgs e)
        {
            // The numeric control is set up for short values from short.MinValue to
            // short.MaxValue, so the value is widened to int for the setting.
            m_settings.RestrictLength.Value = (int)numTextSize.ShortValue;
        }

        private void numPrecision_TextChanged(object sender, EventArgs e)
        {
            m_settings.Precision.Value = (int)numPrecision.ShortValue;
        }
    }
}
