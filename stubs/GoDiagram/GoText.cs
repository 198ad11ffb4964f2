// Plain stand-in for GoDiagram (Northwoods.Go): a text label; its size follows the text.
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public class GoText : GoObject
    {
        private string text = string.Empty;
        private Font font = new Font("Arial", 8);

        public GoText()
        {
            Selectable = false;
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; Measure(); }
        }

        public Font Font
        {
            get { return font; }
            set { font = value ?? font; Measure(); }
        }

        public Color TextColor { get; set; } = Color.Black;

        private void Measure()
        {
            Size sz = TextRenderer.MeasureText(text.Length == 0 ? " " : text, font);
            PointF loc = Position;
            Bounds = new RectangleF(loc, new SizeF(text.Length == 0 ? 0 : sz.Width, sz.Height));
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (text.Length == 0) return;
            using (var brush = new SolidBrush(TextColor))
            {
                g.DrawString(text, font, brush, Position);
            }
        }
    }
}
