/*
 * Dialog that edits a copy of a cell setting and writes it back only on OK. The Settings setter
 * keeps the caller's object as a backup, clones it and loads the clone into the controls. Every
 * control event then changes the clone and repaints the preview panel, and OK assigns the clone's
 * values into the backup. Cancel closes without that step, so the caller's object stays unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Drawers;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Dialog zur Einstellung einer Zelle.
    /// </summary>
    internal partial class CellSettingForm : BaseSettingForm
    {
        private IFOGCellSetting m_settings;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CellSettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Schnittstelle
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGCellSetting Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                // The caller's instance is kept aside and not edited; Copy produces the object
                // that all controls work on.
                m_backupSettings = value;
                m_settings = (IFOGCellSetting)((IFOGSettingAssign)m_backupSettings).Copy();

                if (m_settings != null)
                {
                    ColorControl.Color = m_settings.Color.Color;
                    // The line and text buttons receive the clone's own sub-settings and edit them
                    // directly, which is why their Changed handlers only repaint.
                    lineSettingBorder.Settings = m_settings.Border;
                    textSettingTable.Settings = m_settings.Text;
                    // Setting these check boxes can raise CheckedChanged, which writes the same
                    // value back; m_settings is already the clone here, so only the clone is
                    // touched.
                    checkBoxIsDrawHorizontal.Checked = m_settings.IsDrawHorizontalLine.Value;
                    checkBoxIsDrawVertical.Checked = m_settings.IsDrawVerticalLine.Value;

                    panelExample.Refresh();
                }
            }
        }

        private void ColorControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.Color.Color = ColorControl.Color;
                panelExample.Refresh();
            }
        }

        private void lineSettingBorder_Changed(object sender, EventArgs e)
        {
            panelExample.Refresh();
        }

        private void textSettingTable_Changed(object sender, EventArgs e)
        {
            panelExample.Refresh();
        }

        private void checkBoxIsDrawHorizontal_CheckedChanged(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.IsDrawHorizontalLine.Value = checkBoxIsDrawHorizontal.Checked;
            }
            panelExample.Refresh();
        }

        private void checkBoxIsDrawVertical_CheckedChanged(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.IsDrawVerticalLine.Value = checkBoxIsDrawVertical.Checked;
            }
            panelExample.Refresh();
        }

        /// <summary>
        /// AssignTo copies the argument's values into the object it is called on, as
        /// FOGColorSetting.AssignTo shows. So here the edited clone's values overwrite the caller's
        /// original.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            ((IFOGSettingAssign)m_backupSettings).AssignTo(m_settings);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void panelExample_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);
                Rectangle r = PrepareSettingDemoPanel(panelExample);

                IProfileCellDrawer cellDrawer = new BaseProfileCellDrawer(string.Empty);
                // Only the frame is previewed; unlike the button sample, the cell text is not
                // drawn. Exceptions are caught, so a paint before Settings is set leaves the panel
                // blank.
                cellDrawer.DrawCellFrame(drawer, r, Settings);
            }
            catch (Exception)
            {
            }
        }
    }
}
