/*
 * Lets the user edit a text setting's color, font and rotation angle in a dialog, with a live
 * preview. Assigning Settings keeps the given container and loads a copy of it into the controls.
 * Each control's ValueChanged handler writes into that copy and repaints the example panel, whose
 * Paint handler draws a sample string with the copy. OK calls AssignTo on the kept container with
 * the copy and closes the form, while Cancel closes it without touching either container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
namespace FOG.GraphControls.Settings
{
	/// <summary>
	/// Form that exhibits settings of the FOGTextSetting
	/// </summary>
	internal class TextSettingForm : BaseSettingForm
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of TextSettingForm
		/// </summary>
		public TextSettingForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets settings container
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IFOGTextSetting Settings
		{
			get
			{
				return m_settings;
			}
			set
			{
				// The caller's container is kept aside and only a copy is edited, so changes made
				// in the controls stay out of it until OK is pressed.
				m_backupSettings = value;
				m_settings = (IFOGTextSetting)((IFOGSettingAssign)m_backupSettings).Copy();
                
				if (m_settings != null)
				{
					// Setting the controls may raise their ValueChanged handlers, which write
					// these same values back into the copy.
					ColorControl.Color = m_settings.Color.Color;
					fontSettingControl.Font4Edit = m_settings.Font.Font;
					// AngleRotate's Maximum is 360 with two decimal places, and NumericUpDown
					// throws if a value is outside its range, so a stored angle above 360 makes
					// this setter fail.
					AngleRotate.Value = (decimal)m_settings.RotateAngle.Value;
					panelExample.Refresh();
				}
			}
		}
		#endregion

		#region events handlers
		/// <summary>
		/// Color changed eventhandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ColorControl_ValueChanged(object sender, EventArgs e)
		{
			// Every edit goes into the copy and immediately repaints the preview.
			m_settings.Color.Color = ColorControl.Color;
			panelExample.Refresh();
		}
		private void AngleRotate_ValueChanged(object sender, EventArgs e)
		{
			m_settings.RotateAngle.Value = (float)AngleRotate.Value;
			panelExample.Refresh();
		}
		private void fontSettingControl_ValueChanged(object sender, EventArgs e)
		{
			m_settings.Font.Font = fontSettingControl.Font4Edit;
			panelExample.Refresh();
		}


		/// <summary>
		/// Button OK click handler
		/// </summary>
		/// <param name="sender">Button OK</param>
		/// <param name="e">event params</param>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			((IFOGSettingAssign)m_backupSettings).AssignTo(m_settings);
			// By this point the edited copy has been passed to AssignTo on the kept container.
			DialogResult = DialogResult.OK;
			Close();
		}
		/// <summary>
		/// Button Cancel click handler
		/// </summary>
		/// <param name="sender">Button Cancel</param>
		/// <param name="e">event params</param>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Only the copy was edited, so closing here leaves the kept container as it was.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Paints a sample text with the current settings
		/// </summary>
		/// <param name="sender">Example panel</param>
		/// <param name="e">Paint event params</param>
		private void panelExample_Paint(object sender, PaintEventArgs e)
		{
			// Any exception while painting is swallowed, so a preview failure leaves the panel
			// blank instead of breaking the dialog.
			try
			{
				ISimpleDrawer g = new SimpleGraphicsDrawer(e.Graphics);
				Rectangle rectExample = PrepareSettingDemoPanel(panelExample);
				// For example, a 100×40 rectangle at (10,10) gives a centre of (60,30).
				Point ptCenter = new Point(rectExample.Left + rectExample.Width / 2, rectExample.Top + rectExample.Height / 2);
				// Settings returns the edited copy, so the sample reflects unsaved changes.
				g.DrawString(ptCenter, DEMO_STRING, Settings);
			}
			catch (System.Exception)
			{ }
		}
		#endregion

		#region Base class overrides
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TextSettingForm));
			this.labelColor = new System.Windows.Forms.Label();
			this.labelRotation = new System.Windows.Forms.Label();
			this.AngleRotate = new System.Windows.Forms.NumericUpDown();
			this.fontSettingControl = new FontSettingControl();
			this.labelWidth = new System.Windows.Forms.Label();
			this.panelExample = new System.Windows.Forms.Panel();
			this.ColorControl = new ColorSettingControl();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.AngleRotate)).BeginInit();
			this.SuspendLayout();
			// 
			// labelColor
			// 
			resources.ApplyResources(this.labelColor, "labelColor");
			this.labelColor.Name = "labelColor";
			// 
			// labelRotation
			// 
			resources.ApplyResources(this.labelRotation, "labelRotation");
			this.labelRotation.Name = "labelRotation";
			// 
			// AngleRotate
			// 
			this.AngleRotate.DecimalPlaces = 2;
			resources.ApplyResources(this.AngleRotate, "AngleRotate");
			this.AngleRotate.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.AngleRotate.Name = "AngleRotate";
			this.AngleRotate.ValueChanged += new System.EventHandler(this.AngleRotate_ValueChanged);
			// 
			// fontSettingControl
			// 
			this.fontSettingControl.Font4Edit = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			resources.ApplyResources(this.fontSettingControl, "fontSettingControl");
			this.fontSettingControl.Name = "fontSettingControl";
			this.fontSettingControl.ValueChanged += new System.EventHandler(this.fontSettingControl_ValueChanged);
			// 
			// labelWidth
			// 
			resources.ApplyResources(this.labelWidth, "labelWidth");
			this.labelWidth.Name = "labelWidth";
			// 
			// panelExample
			// 
			resources.ApplyResources(this.panelExample, "panelExample");
			this.panelExample.Name = "panelExample";
			this.panelExample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExample_Paint);
			// 
			// ColorControl
			// 
			this.ColorControl.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.ColorControl, "ColorControl");
			this.ColorControl.Name = "ColorControl";
			this.ColorControl.ValueChanged += new System.EventHandler(this.ColorControl_ValueChanged);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// TextSettingForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.labelColor);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelRotation);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.AngleRotate);
			this.Controls.Add(this.fontSettingControl);
			this.Controls.Add(this.panelExample);
			this.Controls.Add(this.labelWidth);
			this.Controls.Add(this.ColorControl);
			this.Name = "TextSettingForm";
			((System.ComponentModel.ISupportInitialize)(this.AngleRotate)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Private members
		/// <summary>
		/// The sample word drawn in the preview panel.
		/// </summary>
		private const string DEMO_STRING = "text";
		// Settings container
		private IFOGTextSetting m_settings = null;
		#endregion

		#region Containers
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Text color setting control
		/// </summary>
		private ColorSettingControl ColorControl;
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.Panel panelExample;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private FontSettingControl fontSettingControl;
		private System.Windows.Forms.Label labelRotation;
		private System.Windows.Forms.NumericUpDown AngleRotate;
		#endregion
	}
}
