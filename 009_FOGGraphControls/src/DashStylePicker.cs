/*
 * Combo box that lists every DashStyle value through PickerBase. Each entry is a short horizontal
 * line drawn in that style instead of a swatch, with its name beside it. The list cannot be typed
 * into.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace FOG.GraphControls
{
    /// <summary>
    /// Drop-down that shows each DashStyle value as a drawn line sample.
    /// </summary>
    internal sealed class DashStylePicker : PickerBase
    {
        public DashStylePicker() :
            base(typeof(DashStyle))
        {
            Value = DashStyle.Solid;
            Editor = new DashStyleEditor();
            TextEditable = false;
            // A line sample needs no frame, and 40 pixels gives room to show several dashes, where
            // the base default is 20.
            PaintValueFrame = false;
            PaintValueWidth = 40;
        }

        /// <summary>
        /// Typed view of the base Value.
        /// </summary>
        public new DashStyle Value
        {
            get { return (DashStyle)base.Value; }
            set { base.Value = value; }
        }

        private sealed class DashStyleEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.None;
            }

            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override void PaintValue(PaintValueEventArgs e)
            {
                if (e.Value == null)
                    return;
                Rectangle rect = e.Bounds;
                // Vertical centre of the sample, where the line is drawn.
                int vMid = rect.Y + rect.Height / 2;
                // The window-colour fill clears the sample, so a line drawn on a selected row is
                // not lost on the highlight colour.
                using (Brush b = new SolidBrush(SystemColors.Window))
                using (Pen p = new Pen(SystemColors.WindowText, 2))
                {
                    // A custom style has no dash pattern of its own and is drawn solid.
                    var style = (DashStyle)e.Value;
                    // A 2-pixel pen makes the dash pattern readable at list-item size.
                    p.DashStyle = style == DashStyle.Custom ? DashStyle.Solid : style;
                    // The graphics state is saved and restored so that nothing changed while
                    // drawing the sample stays on the shared Graphics of the list item.
                    GraphicsState state = e.Graphics.Save();
                    e.Graphics.FillRectangle(b, rect);
                    e.Graphics.DrawLine(p, new Point(rect.Left, vMid), new Point(rect.Right, vMid));
                    e.Graphics.Restore(state);
                }
            }
        }
    }
}
