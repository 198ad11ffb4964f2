/*
 * User control wrapping a single WidthStylePicker, exposing its value as WidthStyle and re-raising
 * the picker's ValueChanged as its own.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace FOG.GraphControls.Settings
{
	internal class WidthStyleSettingControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private WidthStylePicker widthStylePicker;

		/// <summary>
		/// Reads and writes straight through to the picker, which starts at OnePixel.
		/// </summary>
		public WidthStyle WidthStyle { get { return widthStylePicker.Value; } set { widthStylePicker.Value = value; } }

		public WidthStyleSettingControl()
		{
			InitializeComponent();
		}

		public event EventHandler ValueChanged;

		private void WidthStyleSettingControl_ValueChanged(object sender, EventArgs e)
		{
			// Forwards with the picker as sender, not this control; the check skips raising when
			// nothing is subscribed.
			if (ValueChanged != null)
				ValueChanged(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WidthStyleSettingControl));
			this.widthStylePicker = new WidthStylePicker();
			this.SuspendLayout();
			// 
			// widthStylePicker
			// 
			this.widthStylePicker.BackColor = System.Drawing.SystemColors.Window;
			this.widthStylePicker.Context = null;
			resources.ApplyResources(this.widthStylePicker, "widthStylePicker");
			this.widthStylePicker.ForeColor = System.Drawing.SystemColors.WindowText;
			this.widthStylePicker.Name = "widthStylePicker";
			this.widthStylePicker.ReadOnly = false;
			this.widthStylePicker.Value = WidthStyle.OnePixel;
			this.widthStylePicker.ValueChanged += new System.EventHandler(this.WidthStyleSettingControl_ValueChanged);
			// 
			// WidthStyleSettingControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.widthStylePicker);
			this.Name = "WidthStyleSettingControl";
			this.ResumeLayout(false);
		}
	}
}
