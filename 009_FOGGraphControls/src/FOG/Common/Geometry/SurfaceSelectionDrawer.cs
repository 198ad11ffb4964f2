using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FOG.Common.Geometry
{
    /// <summary>
    /// Draws the selection rectangle while the left mouse button is dragged over a drawing
    /// surface. With AllowDrawSelectionRectangle off, only a drag with Shift and Ctrl held draws it.
    /// </summary>
    public class SurfaceSelectionDrawer
    {
        private readonly Control m_surface;
        private Point m_start;
        private bool m_isSelecting;

        public SurfaceSelectionDrawer(Control surface)
        {
            m_surface = surface;
            AllowDrawSelectionRectangle = true;
            m_surface.MouseDown += Surface_MouseDown;
            m_surface.MouseMove += Surface_MouseMove;
            m_surface.MouseUp += Surface_MouseUp;
        }

        public bool AllowDrawSelectionRectangle { get; set; }

        private void Surface_MouseDown(object sender, MouseEventArgs e)
        {
            const Keys bothModifiers = Keys.Shift | Keys.Control;
            m_isSelecting = e.Button == MouseButtons.Left &&
                (AllowDrawSelectionRectangle || (Control.ModifierKeys & bothModifiers) == bothModifiers);
            m_start = e.Location;
        }

        private void Surface_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_isSelecting || e.Button != MouseButtons.Left)
                return;
            // The surface is repainted first, so only the current rectangle stays on it.
            m_surface.Invalidate();
            m_surface.Update();
            Rectangle rectangle = Rectangle.FromLTRB(
                System.Math.Min(m_start.X, e.X), System.Math.Min(m_start.Y, e.Y),
                System.Math.Max(m_start.X, e.X), System.Math.Max(m_start.Y, e.Y));
            using (Graphics graphics = m_surface.CreateGraphics())
            using (var pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
            {
                graphics.DrawRectangle(pen, rectangle);
            }
        }

        private void Surface_MouseUp(object sender, MouseEventArgs e)
        {
            if (!m_isSelecting)
                return;
            m_isSelecting = false;
            m_surface.Invalidate();
        }
    }
}
