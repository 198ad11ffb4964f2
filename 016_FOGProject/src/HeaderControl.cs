/*
 * Panel that paints a centered title in black, optionally framed by vertical lines at both edges
 * and horizontal lines on either side of the text.
 */
using System.Windows.Forms;
using System.Drawing;

namespace FOG.Project
{
	/// <summary>
	/// Summary description for HeaderControl.
	/// </summary>
	internal class HeaderControl : System.Windows.Forms.Panel
	{
		private Pen m_pen;
		private bool m_drawLine;
		private string m_strText = "";
		private Color m_color = Color.Empty;
		public HeaderControl(Point location, Size size, string text, bool drawline)
		{
			Location = location;

			Size = size;
			m_strText = text;
			m_color = Color.Black;
			// The pen lives as long as the panel and is disposed in Dispose.
			m_pen =new Pen(m_color);
			m_drawLine = drawline;

			this.AutoScroll = false;
			this.AutoSize = false;
			this.BorderStyle  = BorderStyle.None;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics pe = e.Graphics;
			pe.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			using (StringFormat StrFormat = new StringFormat())
			{
				StrFormat.Alignment = StringAlignment.Center;
				StrFormat.LineAlignment = StringAlignment.Center;

				SizeF TitleStrSizeF = pe.MeasureString(m_strText,Font);

				if(m_drawLine==true)
				{
					// HStr is the left x of the centered text; for a width of 200 and a text width
					// of 60 it is 70, so each horizontal line stops 5 pixels short of the text.
					float HStr =(Width - TitleStrSizeF.Width)/2;
					pe.DrawLine(m_pen,0,0,0,Height);
					pe.DrawLine(m_pen,Width - 1,0,Width - 1,Height);
					pe.DrawLine(m_pen,0,Height/2,HStr - 5,Height/2);
					pe.DrawLine(m_pen,HStr + TitleStrSizeF.Width + 5,Height/2,Width,Height/2);
				}            

				using (SolidBrush drawBrush = new SolidBrush(m_color))
				{
					// The text is drawn centered in the whole client rectangle, which places it in
					// the gap left between the horizontal lines.
					pe.DrawString(m_strText, Font, drawBrush, ClientRectangle, StrFormat);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the pen only once, and only before the panel itself is disposed.
			if(!this.IsDisposed && m_pen != null) {
				m_pen.Dispose();
				m_pen = null;
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HeaderControl
			// 
	
			this.ResumeLayout(false);
		}
		#endregion
	}
}
