// Plain stand-in for GoDiagram (Northwoods.Go): nodes, their ports and the node and link
// interfaces.
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    public interface IGoNode
    {
        GoObject GoObject { get; }
        IEnumerable<IGoLink> Links { get; }
    }

    public interface IGoLink
    {
        GoObject GoObject { get; }
        IGoNode FromNode { get; }
        IGoNode ToNode { get; }
        GoPort FromPort { get; set; }
        GoPort ToPort { get; set; }
    }

    public enum GoPortStyle { None, Object, Ellipse, Rectangle, Triangle, Diamond, Plus, Times }

    /// <summary>The point links attach to; it belongs to a node and knows the links at it.</summary>
    public class GoPort : GoShape
    {
        internal readonly List<IGoLink> links = new List<IGoLink>();

        public GoPortStyle Style { get; set; } = GoPortStyle.Ellipse;

        public IGoNode Node
        {
            get
            {
                for (GoObject o = Parent; o != null; o = o.Parent)
                {
                    if (o is IGoNode) return (IGoNode)o;
                }
                return null;
            }
        }

        public IEnumerable<IGoLink> Links => links;

        /// <summary>
        /// Every style except None and Ellipse fills and outlines the bounds as a plain rectangle
        /// here, including Triangle, Diamond, Plus, Times and Object. The library draws each
        /// style's own figure, and for Object it draws the port's own object.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            if (Style != GoPortStyle.None)
            {
                FillAndDraw(g, Style == GoPortStyle.Ellipse);
            }
        }
    }

    public class GoNode : GoGroup, IGoNode
    {
        public GoObject GoObject => this;

        public virtual GoText Label { get; set; }

        public string ToolTipText { get; set; }

        public override string GetToolTip(GoView view)
        {
            return ToolTipText;
        }

        /// <summary>The links at all ports of the node.</summary>
        public IEnumerable<IGoLink> Links
        {
            get
            {
                foreach (GoObject part in this)
                {
                    if (part is GoPort)
                    {
                        foreach (IGoLink link in ((GoPort)part).links) yield return link;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A node of an ellipse shape with one port in its middle and a label below. Its location is
    /// the centre of the shape.
    /// </summary>
    public class GoBasicNode : GoNode
    {
        private GoText label;
        private bool layingOut;

        public GoBasicNode()
        {
            Shape = new GoEllipse { Bounds = new RectangleF(0, 0, 20, 20) };
            Port = new GoPort { Bounds = new RectangleF(5, 5, 10, 10), Style = GoPortStyle.Object, BrushColor = Color.Empty, Pen = null };
            Add(Shape);
            Add(Port);
            UpdateBoundsFromParts();
        }

        public GoShape Shape { get; }

        public GoPort Port { get; }

        /// <summary>
        /// The stub never reads AutoRescales: LayoutChildren always sizes the port to half the
        /// shape, whatever this value is. In the library it decides whether the parts are rescaled
        /// when the node's size changes.
        /// </summary>
        public bool AutoRescales { get; set; } = true;

        public Pen Pen
        {
            get { return Shape.Pen; }
            set { Shape.Pen = value; }
        }

        public Color BrushColor
        {
            get { return Shape.BrushColor; }
            set { Shape.BrushColor = value; }
        }

        public override GoText Label
        {
            get { return label; }
            set
            {
                if (label != null) Remove(label);
                label = value;
                if (label != null)
                {
                    Add(label);
                    LayoutChildren(label);
                }
            }
        }

        /// <summary>The centre of the shape.</summary>
        public override PointF Location
        {
            get { RectangleF b = Shape.Bounds; return new PointF(b.X + b.Width / 2, b.Y + b.Height / 2); }
            set
            {
                PointF old = Location;
                MoveBy(value.X - old.X, value.Y - old.Y);
            }
        }

        private void MoveBy(float dx, float dy)
        {
            if (dx == 0 && dy == 0) return;
            foreach (GoObject part in this)
            {
                RectangleF b = part.Bounds;
                part.Bounds = new RectangleF(b.X + dx, b.Y + dy, b.Width, b.Height);
            }
            UpdateBoundsFromParts();
        }

        /// <summary>Sets the shape's size around its centre; the port and label follow.</summary>
        public override void SetSizeKeepingLocation(SizeF size)
        {
            PointF c = Location;
            Shape.Bounds = new RectangleF(c.X - size.Width / 2, c.Y - size.Height / 2, size.Width, size.Height);
            LayoutChildren(Shape);
        }

        public void SetSize(float size)
        {
            SetSizeKeepingLocation(new SizeF(size, size));
        }

        public override void LayoutChildren(GoObject childChanged)
        {
            if (layingOut || Shape == null || Port == null) return;
            layingOut = true;
            RectangleF s = Shape.Bounds;
            float pw = s.Width / 2, ph = s.Height / 2;
            Port.Bounds = new RectangleF(s.X + s.Width / 2 - pw / 2, s.Y + s.Height / 2 - ph / 2, pw, ph);
            if (label != null)
            {
                RectangleF lb = label.Bounds;
                label.Bounds = new RectangleF(s.X + s.Width / 2 - lb.Width / 2, s.Bottom + 1, lb.Width, lb.Height);
            }
            UpdateBoundsFromParts();
            layingOut = false;
        }
    }
}
