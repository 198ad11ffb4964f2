// Plain stand-in for GoDiagram (Northwoods.Go): the base of every diagram object, with bounds,
// visibility, parent group, layer, tooltip, context menu and painting.
using System;
using System.Drawing;

namespace Northwoods.Go
{
    public class GoObject
    {
        private RectangleF bounds = new RectangleF(0, 0, 10, 10);
        private bool visible = true;

        public virtual RectangleF Bounds
        {
            get { return bounds; }
            set
            {
                RectangleF old = bounds;
                bounds = value;
                OnBoundsChanged(old);
                Changed();
            }
        }

        /// <summary>Called after Bounds changed; groups move their parts along.</summary>
        protected virtual void OnBoundsChanged(RectangleF old)
        {
        }

        public PointF Position
        {
            get { return Bounds.Location; }
            set { Bounds = new RectangleF(value, Bounds.Size); }
        }

        /// <summary>The point the object is placed by; the top-left corner unless a kind says otherwise.</summary>
        public virtual PointF Location
        {
            get { return Position; }
            set { Position = value; }
        }

        public SizeF Size
        {
            get { return Bounds.Size; }
            set { Bounds = new RectangleF(Bounds.Location, value); }
        }

        public float Width
        {
            get { return Bounds.Width; }
            set { Size = new SizeF(value, Height); }
        }

        public float Height
        {
            get { return Bounds.Height; }
            set { Size = new SizeF(Width, value); }
        }

        public float Left => Bounds.Left;
        public float Top => Bounds.Top;
        public float Right => Bounds.Right;
        public float Bottom => Bounds.Bottom;

        public PointF Center
        {
            get { RectangleF b = Bounds; return new PointF(b.X + b.Width / 2, b.Y + b.Height / 2); }
            set { RectangleF b = Bounds; Position = new PointF(value.X - b.Width / 2, value.Y - b.Height / 2); }
        }

        /// <summary>Changes the size, keeping the location point where it is.</summary>
        public virtual void SetSizeKeepingLocation(SizeF size)
        {
            PointF loc = Location;
            Size = size;
            Location = loc;
        }

        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        /// <summary>Visible and all of its parents are visible, and so is its layer.</summary>
        public bool CanView()
        {
            for (GoObject o = this; o != null; o = o.Parent)
            {
                if (!o.Visible) return false;
            }
            return Layer == null || Layer.Visible;
        }

        public bool Selectable { get; set; } = true;
        public bool Movable { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public bool Deletable { get; set; } = true;
        public bool Printable { get; set; } = true;

        public GoGroup Parent { get; internal set; }

        public GoObject TopLevelObject
        {
            get
            {
                GoObject o = this;
                while (o.Parent != null) o = o.Parent;
                return o;
            }
        }

        private GoLayer layer;

        public GoLayer Layer
        {
            get { return Parent != null ? Parent.Layer : layer; }
            internal set { layer = value; }
        }

        public GoDocument Document => Layer?.Document;

        /// <summary>The object that is selected when this one is clicked.</summary>
        public virtual GoObject SelectionObject => this;

        public virtual string GetToolTip(GoView view)
        {
            return null;
        }

        public virtual GoContextMenu GetContextMenu(GoView view)
        {
            return null;
        }

        public virtual bool ContainsPoint(PointF p)
        {
            RectangleF b = Bounds;
            b.Inflate(1, 1);
            return b.Contains(p);
        }

        public virtual void Paint(Graphics g, GoView view)
        {
        }

        /// <summary>Asks the views of the document to redraw.</summary>
        public void Changed()
        {
            Document?.RaiseChanged();
        }
    }
}
