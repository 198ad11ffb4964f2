// Plain stand-in for GoDiagram (Northwoods.Go): filled and outlined shapes (rectangle, ellipse).
using System.Drawing;

namespace Northwoods.Go
{
    public class GoShape : GoObject
    {
        private Pen pen = new Pen(Color.Black);
        private Color brushColor = Color.White;

        public Pen Pen
        {
            get { return pen; }
            set { pen = value; Changed(); }
        }

        public Color PenColor
        {
            get { return pen == null ? Color.Empty : pen.Color; }
            set { pen = new Pen(value, PenWidth); Changed(); }
        }

        public float PenWidth
        {
            get { return pen == null ? 0 : pen.Width; }
            set { pen = new Pen(PenColor, value); Changed(); }
        }

        public Color BrushColor
        {
            get { return brushColor; }
            set { brushColor = value; Changed(); }
        }

        /// <summary>Second colour of a gradient brush; the stand-in fills with BrushColor.</summary>
        public Color BrushForeColor { get; set; }

        protected void FillAndDraw(Graphics g, bool ellipse)
        {
            RectangleF b = Bounds;
            if (!brushColor.IsEmpty && brushColor.A > 0)
            {
                using (var brush = new SolidBrush(brushColor))
                {
                    if (ellipse) g.FillEllipse(brush, b); else g.FillRectangle(brush, b.X, b.Y, b.Width, b.Height);
                }
            }
            if (pen != null && !pen.Color.IsEmpty && pen.Color.A > 0)
            {
                if (ellipse) g.DrawEllipse(pen, b); else g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height);
            }
        }

        public override void Paint(Graphics g, GoView view)
        {
            FillAndDraw(g, false);
        }
    }

    public class GoRectangle : GoShape
    {
    }

    public class GoEllipse : GoShape
    {
        public override void Paint(Graphics g, GoView view)
        {
            FillAndDraw(g, true);
        }
    }
}
