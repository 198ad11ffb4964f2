/*
 * Dialog for editing a symbol setting on a working copy. Assigning Settings keeps the given object
 * as m_backupSettings, copies it, and loads the copy into the area button, the radius spin box and
 * the shape combo box. Each control handler writes its value into the copy and repaints the
 * preview panel. OK passes the copy to the original's AssignTo, while Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Interfaces.Settings;
using System.Drawing;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;


namespace FOG.GraphControls.Settings
{
    internal partial class SymbolSettingForm : BaseSettingForm
    {
        private IFOGSymbolSetting m_settings;

        public SymbolSettingForm()
        {
            InitializeComponent();

        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFOGSymbolSetting Settings
        {
            get { return m_settings; }
            set
            {
                // Order matters: m_settings is set before the controls are loaded, so the change
                // handlers fired by those assignments write the same values back into the copy.
                m_backupSettings = (IBaseSetting)value;
                //tempered settings
                m_settings = (IFOGSymbolSetting)((IFOGSettingAssign)m_backupSettings).Copy();

                if (m_settings != null)
                {
                    this.areaSettingButton.Settings = m_settings.Area;
                    // The spin box allows 1 to 25, so a stored radius outside that range makes
                    // this assignment throw.
                    this.radiusSymbol.Value = m_settings.RadiusSymbol.Value;
                    // The combo box holds four entries, so the enum's integer value is used
                    // directly as the item index, 0 to 3.
                    this.comboBoxTypeSymbol.SelectedIndex = (int)m_settings.Symbol;
                }
            }
        }

        private void areaSettingButton_Changed(object sender, EventArgs e)
        {
            // Area edits are not read here; the preview draws m_settings.Area, the object handed
            // to the button.
            if (this.m_settings != null)
            {
                panelExample.Refresh();
            }
        }

        private void radiusSymbol_ValueChanged(object sender, EventArgs e)
        {
            // The null check skips events raised by InitializeComponent, such as the initial
            // radius of 6, before any settings are assigned.
            if (this.m_settings != null)
            {
                m_settings.RadiusSymbol.Value = (int)this.radiusSymbol.Value;
                panelExample.Refresh();
            }
        }

        private void comboBoxTypeSymbol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_settings != null)
            {
                m_settings.Symbol = (TypeSymbol)this.comboBoxTypeSymbol.SelectedIndex;
                panelExample.Refresh();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ((IFOGSettingAssign)m_backupSettings).AssignTo((IBaseSetting)m_settings);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void panelExample_Paint(object sender, PaintEventArgs e)
        {
            // Draws the working copy, not the original, centered in the area
            // PrepareSettingDemoPanel returns; drawing errors are discarded.
            try
            {
                Rectangle rect = this.PrepareSettingDemoPanel(panelExample);
                ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);
                Point symbolOffset = new Point(rect.Left+ rect.Width /2,rect.Top + rect.Height/2);
                DrawGp.GraphicsObjects.DrawSymbol(drawer, symbolOffset, this.Settings);
            }
            catch (Exception)
            {
            }
        }
	
    }
}
