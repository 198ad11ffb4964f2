/*
 * Button that paints a preview of a symbol setting and opens SymbolSettingForm to edit it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
	internal class SymbolSettingButton : BaseSettingButton
	{
		public SymbolSettingButton()
		{
			this.Settings = null;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolSettingButton));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFOGSymbolSetting Settings
		{
			get;
			set;
		}
		protected override void DrawSample(PaintEventArgs e)
		{
			// Any exception from drawing is discarded so the button itself still paints.
			try
			{
				ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);
				// Centers the symbol in the sample rectangle; a 40 by 20 rectangle at (0,0) gives
				// the point (20,10).
				Point symbolOffset = new Point(m_rectSample.Left + m_rectSample.Width / 2, m_rectSample.Top + m_rectSample.Height / 2);
				DrawGp.GraphicsObjects.DrawSymbol(drawer, symbolOffset,this.Settings);
			}
			catch (Exception)
			{
			}
		}

		protected override BaseSettingForm InstantiateSettingDialog()
		{
			// Hands over the same settings object, and the form's Settings setter makes its own
			// working copy.
			return new SymbolSettingForm()
			{
				Settings = this.Settings
			};
		}
	}
}
