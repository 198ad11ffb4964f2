using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using FOG.Interfaces.Settings;
using FOG.Interfaces;
namespace FOG.GraphControls.Settings
{
	/// <summary>
	/// Button that shows a sample of line settings and opens their editor
	/// </summary>
	internal class LineSettingButton : BaseSettingButton
	{
		#region Public members
		/// <summary>
		/// Creates a new instance of LineSettingButton
		/// </summary>
		public LineSettingButton()
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets line settings
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFOGLineSetting Settings{get;set;}
		#endregion

		#region Overridens
		/// <summary>
		/// Draws a sample of a setting
		/// </summary>
		/// <param name="e"></param>
		protected override void DrawSample(PaintEventArgs e)
		{
			try
			{
				// Used only to inset the sample line from the frame.
				int nPenWidth = 1;
				using (Pen framePen = new Pen(SystemColors.ControlDark))
				{
					using (SolidBrush background = new SolidBrush(SampleBackColor))
					{
						// The fill comes before the frame so the border is drawn on top of it.
						e.Graphics.FillRectangle(background, m_rectSample);
						e.Graphics.DrawRectangle(framePen, m_rectSample);
					}
				}
				// Both ends sit at the vertical middle, inside the frame. With Left 0, Width 50
				// and Height 20 the line runs from (2, 10) to (49, 10).
				Point pt1 = new Point(m_rectSample.Left + nPenWidth + 1, m_rectSample.Top + m_rectSample.Height / 2);
				Point pt2 = new Point(m_rectSample.Left + m_rectSample.Width - nPenWidth * 2 + 1, m_rectSample.Top + m_rectSample.Height / 2);
				// With no settings, only the empty framed sample is drawn.
				if (Settings != null)
				{
					ISimpleDrawer g = new SimpleGraphicsDrawer(e.Graphics);
					g.DrawLine(pt1, pt2, Settings);
				}
			}
			catch (System.Exception)
			{ }
		}

		/// <summary>
		/// Creates the setting dialog
		/// </summary>
		/// <returns>Created form to edit settings</returns>
		protected override BaseSettingForm InstantiateSettingDialog()
		{
			// Passes the button's current Settings object to the new dialog.
			return new LineSettingForm(){Settings = Settings};
		}
		#endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LineSettingButton
            // 
            this.ResumeLayout(false);

        }
    }
}
