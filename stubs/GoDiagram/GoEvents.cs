// Plain stand-in for GoDiagram (Northwoods.Go): input and object event arguments, pick styles and
// the view's context menu.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public class GoInputEventArgs : EventArgs
    {
        public PointF DocPoint { get; set; }
        public Point ViewPoint { get; set; }
        public MouseButtons Buttons { get; set; }
        public Keys Modifiers { get; set; }
        public int Delta { get; set; }
        public int Clicks { get; set; }

        public bool Control => (Modifiers & Keys.Control) != 0;
        public bool Shift => (Modifiers & Keys.Shift) != 0;
        public bool Alt => (Modifiers & Keys.Alt) != 0;
    }

    public class GoObjectEventArgs : GoInputEventArgs
    {
        public GoObjectEventArgs(GoObject obj, GoInputEventArgs input)
        {
            GoObject = obj;
            if (input != null)
            {
                DocPoint = input.DocPoint;
                ViewPoint = input.ViewPoint;
                Buttons = input.Buttons;
                Modifiers = input.Modifiers;
                Clicks = input.Clicks;
            }
        }

        public GoObject GoObject { get; }
    }

    public class GoSelectionEventArgs : EventArgs
    {
        public GoSelectionEventArgs(GoObject obj)
        {
            GoObject = obj;
        }

        public GoObject GoObject { get; }
    }

    public delegate void GoObjectEventHandler(object sender, GoObjectEventArgs e);

    public delegate void GoSelectionEventHandler(object sender, GoSelectionEventArgs e);

    public enum GoPickInRectangleStyle
    {
        AnyContained, AnyIntersected, AnyIntersectedBounds, SelectableOnlyContained, SelectableOnlyIntersected, SelectableOnlyIntersectedBounds
    }

    /// <summary>A context menu opened for objects of a view.</summary>
    public class GoContextMenu : ContextMenu
    {
        public GoContextMenu(GoView view)
        {
            View = view;
        }

        public GoView View { get; }
    }
}
