/*
 * Combo box that lists the known colours through PickerBase, drawing each entry as a filled colour
 * swatch beside its name. The list cannot be typed into. A colour outside the standard set becomes
 * a new entry when it is assigned.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace FOG.GraphControls
{
    /// <summary>
    /// Drop-down of the known colours, each shown with a sample; any other colour set in code is
    /// added to the list.
    /// </summary>
    public sealed class ColorPicker : PickerBase
    {
        public ColorPicker() :
            base(typeof(Color))
        {
            Value = Color.White;
            // The editor only paints the swatch; PickerBase puts it beside the text and frames it.
            Editor = new ColorSampleEditor();
            TextEditable = false;
        }

        public new Color Value
        {
            // The cast throws if the base Value was set to something other than a Color.
            get { return (Color)base.Value; }
            set { base.Value = value; }
        }

        private sealed class ColorSampleEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // No modal or drop-down editor is offered; the class exists only for PaintValue.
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
                // Fills the whole sample rectangle given by PickerBase with the colour.
                using (Brush b = new SolidBrush((Color)e.Value))
                    e.Graphics.FillRectangle(b, e.Bounds);
            }
        }
    }
}
