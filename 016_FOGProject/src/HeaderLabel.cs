/*
 * A centered header label that, when first created, grows taller if its text is wider than its
 * width; anchor adds the Right anchor so it stretches with its container.
 */
using System.Windows.Forms;
using System.Drawing;

namespace FOG.Project
{
    internal class HeaderLabel : Label
    {
        public HeaderLabel(
			Point location,
			int width, 
			string text,
			bool anchor)
        {
            Text = text;
            AutoSize = false;
            TextAlign = ContentAlignment.MiddleCenter;
            BorderStyle = BorderStyle.None;
            Location = location;
            Width = width;
            Padding = Padding.Empty;
            Anchor = AnchorStyles.Left;
            if (anchor)
                Anchor |= AnchorStyles.Right;
            TextAlign = ContentAlignment.TopCenter;
        }

        /// <summary>
        /// The text is measured with the default font. If it is wider than the label, the height
        /// grows once by the text height plus 5, so a width of 100 and text measuring 140 by 13 add
        /// 18 pixels.
        /// </summary>
        protected override void OnCreateControl()
        {
            using (Graphics g = this.CreateGraphics())
            {
                Size s = g.MeasureString(this.Text, Control.DefaultFont).ToSize();
                int diff = this.Width - s.Width;
                if (diff < 0)
                    this.Height += s.Height + 5;
            }
            base.OnCreateControl();
        }
    }
}
