using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.Common
{
    /// <summary>
    /// A button with a drop-down part at its right edge: a press there opens SplitMenuStrip, a
    /// click elsewhere raises Click as usual.
    /// </summary>
    public class FOGSplitButton : Button
    {
        private const int SPLIT_WIDTH = 18;

        private bool m_showSplit;

        /// <summary>
        /// Shows the drop-down part.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowSplit
        {
            get { return m_showSplit; }
            set
            {
                m_showSplit = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The menu the drop-down part opens.
        /// </summary>
        [DefaultValue(null)]
        public ContextMenuStrip SplitMenuStrip { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && ShowSplit && SplitMenuStrip != null && e.X >= Width - SPLIT_WIDTH)
            {
                // The press opens the menu below the button and raises no Click.
                SplitMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!ShowSplit)
            {
                return;
            }
            int left = Width - SPLIT_WIDTH;
            pevent.Graphics.DrawLine(SystemPens.ButtonShadow, left, 4, left, Height - 5);
            int centerX = left + SPLIT_WIDTH / 2;
            int centerY = Height / 2;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[]
                {
                    new Point(centerX - 4, centerY - 2), new Point(centerX + 4, centerY - 2), new Point(centerX, centerY + 2)
                });
        }
    }
}
