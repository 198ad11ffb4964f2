/*
 * Picker for a WidthStyle value that draws each width as a sample line instead of showing text.
 * The constructor sets up the base picker with the enum type, a start value of OnePixel, and the
 * nested editor. The editor offers no drop-down or dialog of its own; it only paints a preview
 * inside the painted value area.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace FOG.GraphControls.Settings
{
    sealed internal class WidthStylePicker : PickerBase
    {
        #region Constructors

        /// <summary>
        /// Text entry is turned off, and a 40-unit area with no frame is set aside for the painted
        /// sample.
        /// </summary>
        public WidthStylePicker() :
            base(typeof (WidthStyle))
        {
            Value = WidthStyle.OnePixel;
            Editor = new WidthStyleEditor();
            TextEditable = false;
            PaintValueFrame = false;
            PaintValueWidth = 40;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base Value, which is untyped, and casts it to and from WidthStyle.
        /// </summary>
        public new WidthStyle Value
        {
            get { return (WidthStyle) base.Value; }
            set { base.Value = value; }
        }

        #endregion

        #region Types

        private sealed class WidthStyleEditor : UITypeEditor
        {
            public WidthStyleEditor()
            {
            }

            #region Overridden methods

            /// <summary>
            /// None means this editor opens no drop-down or dialog; it only paints.
            /// </summary>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.None;
            }

            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// The WidthStyle is unboxed to int and used as the pen width. A horizontal line is
            /// drawn across the middle of the bounds. Example: Y = 2 and Height = 15 give vMid = 2
            /// + 15/2 = 9 with integer division. A null value paints nothing.
            /// </summary>
            public override void PaintValue(PaintValueEventArgs e)
            {
                if (e.Value != null)
                {
                    int n = (int) e.Value;

                    Rectangle rect = e.Bounds;
                    int vMid = rect.Y + rect.Height/2;

                    var p1 = new Point(rect.Left, vMid);
                    var p2 = new Point(rect.Right, vMid);

                    using (Brush b = new SolidBrush(SystemColors.Window))
                    {
                        using (Pen p = new Pen(SystemColors.WindowText))
                        {
                            p.DashStyle = DashStyle.Solid;
                            p.Width = n;

                            // The graphics state is saved before drawing and restored afterwards,
                            // so the caller's Graphics returns to its earlier state after the
                            // background fill and the line.
                            GraphicsState state = e.Graphics.Save();
                            e.Graphics.FillRectangle(b, rect);
                            e.Graphics.DrawLine(p, p1, p2);
                            e.Graphics.Restore(state);
                        }
                    }
                }
            }

            #endregion
        }

        #endregion
    }
}
