// Plain stand-in for GoDiagram (Northwoods.Go): the mouse tools of a view (select and drag a box,
// zoom into a box, pan).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public interface IGoTool
    {
        GoView View { get; }
        void Start();
        void Stop();
        void DoMouseDown();
        void DoMouseMove();
        void DoMouseUp();
        void DoCancelMouse();
    }

    public abstract class GoTool : IGoTool
    {
        protected GoTool(GoView view)
        {
            View = view;
        }

        public GoView View { get; }

        public GoInputEventArgs FirstInput => View.FirstInput;
        public GoInputEventArgs LastInput => View.LastInput;

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void DoMouseDown()
        {
        }

        public virtual void DoMouseMove()
        {
        }

        public virtual void DoMouseUp()
        {
        }

        public virtual void DoCancelMouse()
        {
            StopTool();
        }

        /// <summary>Gives the view back to its default tool.</summary>
        public void StopTool()
        {
            if (View.Tool == this)
            {
                View.Tool = View.DefaultTool;
            }
        }
    }

    /// <summary>The default tool: a click selects the object under the mouse, a drag on empty space draws a box.</summary>
    public class GoToolManager : GoTool
    {
        public GoToolManager(GoView view) : base(view)
        {
        }

        /// <summary>
        /// This manager only selects objects and starts a rubber band. Unlike the library's
        /// manager, it never hands a press on an object to a dragging, linking or resizing tool, so
        /// objects here cannot be moved or linked with the mouse.
        /// </summary>
        public override void DoMouseDown()
        {
            GoObject obj = View.PickObject(true, false, LastInput.DocPoint, true);
            if (obj != null)
            {
                if (LastInput.Control)
                {
                    if (View.Selection.Contains(obj)) View.Selection.Remove(obj); else View.Selection.Add(obj);
                }
                else if (!View.Selection.Contains(obj))
                {
                    View.Selection.Select(obj);
                }
                if (LastInput.Clicks > 1)
                {
                    View.RaiseObjectDoubleClicked(obj, LastInput);
                }
            }
            else if (LastInput.Buttons == MouseButtons.Left)
            {
                if (!LastInput.Control) View.Selection.Clear();
                var box = new GoToolRubberBanding(View);
                View.Tool = box;
            }
        }
    }

    /// <summary>Draws a box while the mouse is dragged; on release the objects inside are selected.</summary>
    public class GoToolRubberBanding : GoTool
    {
        private Point start;
        private bool active;

        public GoToolRubberBanding(GoView view) : base(view)
        {
        }

        /// <summary>Stay the current tool after a box was drawn.</summary>
        public bool Modal { get; set; }

        public Rectangle Box { get; private set; }

        public override void Start()
        {
            active = View.LastInput != null && View.LastInput.Buttons == MouseButtons.Left;
            start = active ? View.LastInput.ViewPoint : Point.Empty;
            Box = Rectangle.Empty;
        }

        public override void DoMouseDown()
        {
            active = true;
            start = LastInput.ViewPoint;
            Box = Rectangle.Empty;
        }

        public override void DoMouseMove()
        {
            if (!active) return;
            Point p = LastInput.ViewPoint;
            Box = Rectangle.FromLTRB(Math.Min(start.X, p.X), Math.Min(start.Y, p.Y), Math.Max(start.X, p.X), Math.Max(start.Y, p.Y));
            View.RubberBox = Box;
        }

        public override void DoMouseUp()
        {
            if (!active) return;
            active = false;
            View.RubberBox = Rectangle.Empty;
            if (Box.Width > 2 && Box.Height > 2)
            {
                DoRubberBand(Box);
            }
            if (!Modal)
            {
                StopTool();
            }
        }

        /// <summary>Selects the selectable objects inside the box (given in view coordinates).</summary>
        public virtual void DoRubberBand(Rectangle box)
        {
            PointF a = View.ConvertViewToDoc(box.Location);
            PointF b = View.ConvertViewToDoc(new Point(box.Right, box.Bottom));
            foreach (GoObject o in View.PickObjectsInRectangle(true, false, RectangleF.FromLTRB(a.X, a.Y, b.X, b.Y), GoPickInRectangleStyle.SelectableOnlyContained, null, int.MaxValue))
            {
                View.Selection.Add(o);
            }
        }
    }

    /// <summary>Zooms the view into the box drawn.</summary>
    public class GoToolZooming : GoToolRubberBanding
    {
        public GoToolZooming(GoView view) : base(view)
        {
        }

        public override void DoRubberBand(Rectangle box)
        {
            PointF a = View.ConvertViewToDoc(box.Location);
            PointF b = View.ConvertViewToDoc(new Point(box.Right, box.Bottom));
            float w = Math.Abs(b.X - a.X), h = Math.Abs(b.Y - a.Y);
            if (w <= 0 || h <= 0) return;
            float scale = Math.Min(View.Width / w, View.Height / h);
            View.DocScale = scale;
            View.DocPosition = new PointF(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));
        }
    }

    /// <summary>Moves the shown part of the document while the mouse is dragged.</summary>
    public class GoToolPanning : GoTool
    {
        private Point last;
        private bool active;

        public GoToolPanning(GoView view) : base(view)
        {
        }

        public override void DoMouseDown()
        {
            active = true;
            last = LastInput.ViewPoint;
        }

        public override void DoMouseMove()
        {
            if (!active) return;
            Point p = LastInput.ViewPoint;
            PointF pos = View.DocPosition;
            View.DocPosition = new PointF(pos.X - (p.X - last.X) / View.DocScale, pos.Y - (p.Y - last.Y) / View.DocScale);
            last = p;
        }

        public override void DoMouseUp()
        {
            active = false;
        }
    }
}
