/*
 * Lets the user edit an IFOGAreaSetting's fill color and border in a dialog with a live sample.
 * Setting Settings keeps the passed object in m_backupSettings and puts its Copy() in m_settings,
 * which the color control edits; each change repaints panelExample. OK calls AssignTo on the kept
 * object with the edited copy, while Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using FOG.GraphControls.Settings;
using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
	/// <summary>
	/// Dialog for FOG.Interfaces.Settings.IFOGAreaSetting customization
	/// </summary>
	internal partial class AreaSettingForm : BaseSettingForm
	{
		private IFOGAreaSetting m_settings;
	
	
		/// <summary>
		/// Constructs the form.
		/// </summary>
		public AreaSettingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		[Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGAreaSetting Settings
		{
			get
			{
				return m_settings;
			}
			set
			{
				m_backupSettings = (value as IBaseSetting);
				// The value must implement IFOGSettingAssign; otherwise the as-cast yields null
				// and Copy() throws before any control is filled.
				m_settings = (value as IFOGSettingAssign).Copy() as IFOGAreaSetting;
				if (m_settings != null)
				{
					
					ColorControl.Color = this.m_settings.BackColor.Color;
					this.lineSettingBorder.Settings = this.m_settings.Border;
				}
			}
        }

		private void ColorControl_ValueChanged(object sender, EventArgs e)
		{
			// When Copy() did not return an IFOGAreaSetting, m_settings is null and color changes
			// are ignored without a repaint.
			if (m_settings != null)
			{
				m_settings.BackColor.Color = ColorControl.Color;

				panelExample.Refresh();
			}
		}
		private void lineSettingBorder_Changed(object sender, EventArgs e)
		{
            panelExample.Refresh();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            (m_backupSettings as IFOGSettingAssign).AssignTo(m_settings as IBaseSetting);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void panelExample_Paint(object sender, PaintEventArgs e)
		{
			
			try
			{
                ISimpleDrawer sd = new SimpleGraphicsDrawer(e.Graphics);
                Rectangle demoRect = PrepareSettingDemoPanel(panelExample);
                sd.DrawRectangle(demoRect, Settings);
			}
			catch (Exception)
			{
			}
		}
	}
}
