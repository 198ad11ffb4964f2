/*
 * An immutable text anchor: the point where a string is placed, plus its vertical and horizontal
 * alignment, all set once in the constructor. The cell and legend drawers pass it to DrawString.
 */
using System.Drawing;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    public class TextBinding: ITextBinding
    {
        /// <summary>
        /// The vertical alignment comes before the horizontal one, and callers here pass it in that
        /// order.
        /// </summary>
        public TextBinding(Point location, StringAlignment verticalAlignment, StringAlignment horizontalAlignment)
        {
            Location = location;
            VerticalAlignment = verticalAlignment;
            HorizontalAlignment = horizontalAlignment;
        }

        public Point Location { get; private set; }

        public StringAlignment VerticalAlignment { get; private set; }

        public StringAlignment HorizontalAlignment { get; private set; }
    }
}
