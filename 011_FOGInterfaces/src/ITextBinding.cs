/*
 * Point plus vertical and horizontal string alignment, used to place text.
 */
using System.Drawing;

namespace FOG.Interfaces
{
    public interface ITextBinding
    {
        Point Location { get; }
        StringAlignment VerticalAlignment { get; }
        StringAlignment HorizontalAlignment { get; }
    }
}
