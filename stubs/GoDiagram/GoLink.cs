// Plain stand-in for GoDiagram (Northwoods.Go): links between ports, plain and with labels.
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    /// <summary>A straight stroke from the from-port to the to-port.</summary>
    public class GoLink : GoShape, IGoLink
    {
        private GoPort fromPort, toPort;

        public GoLink()
        {
            BrushColor = Color.Empty;
        }

        public GoObject GoObject => (GoObject)Parent ?? this;

        /// <summary>The link object registered at the ports: a labelled link registers itself.</summary>
        internal IGoLink Owner { get; set; }

        public GoPort FromPort
        {
            get { return fromPort; }
            set { Attach(ref fromPort, value); }
        }

        public GoPort ToPort
        {
            get { return toPort; }
            set { Attach(ref toPort, value); }
        }

        private void Attach(ref GoPort port, GoPort value)
        {
            IGoLink me = Owner ?? this;
            port?.links.Remove(me);
            port = value;
            if (port != null && !port.links.Contains(me)) port.links.Add(me);
            UpdateBounds();
        }

        public IGoNode FromNode => fromPort?.Node;
        public IGoNode ToNode => toPort?.Node;

        /// <summary>
        /// In this stub a link always ends at the centres of its ports and is painted as one
        /// straight segment. GoDiagram's GoLink is a stroke of several points that can be routed
        /// orthogonally or drawn as a Bezier curve.
        /// </summary>
        public PointF FromPoint => fromPort == null ? Position : Mid(fromPort.Bounds);
        public PointF ToPoint => toPort == null ? Position : Mid(toPort.Bounds);

        private static PointF Mid(RectangleF r) => new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);

        internal void UpdateBounds()
        {
            PointF a = FromPoint, b = ToPoint;
            Bounds = RectangleF.FromLTRB(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y));
        }

        public override bool ContainsPoint(PointF p)
        {
            PointF a = FromPoint, b = ToPoint;
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float len2 = dx * dx + dy * dy;
            float t = len2 == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2));
            float qx = a.X + t * dx - p.X, qy = a.Y + t * dy - p.Y;
            float tol = System.Math.Max(2f, PenWidth);
            return qx * qx + qy * qy <= tol * tol;
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (Pen != null)
            {
                g.DrawLine(Pen, FromPoint, ToPoint);
            }
        }
    }

    /// <summary>A link with optional labels at its start, middle and end.</summary>
    public class GoLabeledLink : GoGroup, IGoLink
    {
        private GoText fromLabel, midLabel, toLabel;

        public GoLabeledLink()
        {
            RealLink = new GoLink { Owner = this };
            Add(RealLink);
        }

        public GoLink RealLink { get; }

        public GoObject GoObject => this;

        public override GoObject SelectionObject => this;

        public GoPort FromPort
        {
            get { return RealLink.FromPort; }
            set { RealLink.FromPort = value; LayoutChildren(null); }
        }

        public GoPort ToPort
        {
            get { return RealLink.ToPort; }
            set { RealLink.ToPort = value; LayoutChildren(null); }
        }

        public IGoNode FromNode => RealLink.FromNode;
        public IGoNode ToNode => RealLink.ToNode;

        public Pen Pen
        {
            get { return RealLink.Pen; }
            set { RealLink.Pen = value; }
        }

        public Color PenColor
        {
            get { return RealLink.PenColor; }
            set { RealLink.PenColor = value; }
        }

        public float PenWidth
        {
            get { return RealLink.PenWidth; }
            set { RealLink.PenWidth = value; }
        }

        public string ToolTipText { get; set; }

        /// <summary>Draw an arrow head at the to-end.</summary>
        public bool ToArrow { get; set; }
        public float ToArrowLength { get; set; } = 10f;
        public float ToArrowShaftLength { get; set; } = 8f;
        public float ToArrowWidth { get; set; } = 8f;

        /// <summary>Draw the link a second time below itself with the highlight pen.</summary>
        public bool Highlight { get; set; }
        public Pen HighlightPen { get; set; } = new Pen(Color.Yellow, 3);

        public Color HighlightPenColor
        {
            get { return HighlightPen == null ? Color.Empty : HighlightPen.Color; }
            set { HighlightPen = new Pen(value, HighlightPen == null ? 3 : HighlightPen.Width); }
        }

        public override string GetToolTip(GoView view)
        {
            return ToolTipText;
        }

        public GoText FromLabel
        {
            get { return fromLabel; }
            set { SetLabel(ref fromLabel, value); }
        }

        public GoText MidLabel
        {
            get { return midLabel; }
            set { SetLabel(ref midLabel, value); }
        }

        public GoText ToLabel
        {
            get { return toLabel; }
            set { SetLabel(ref toLabel, value); }
        }

        private void SetLabel(ref GoText field, GoText value)
        {
            if (field != null) Remove(field);
            field = value;
            if (field != null) Add(field);
            LayoutChildren(null);
        }

        public override void LayoutChildren(GoObject childChanged)
        {
            if (RealLink == null) return;
            RealLink.UpdateBounds();
            PointF a = RealLink.FromPoint, b = RealLink.ToPoint;
            Place(fromLabel, a);
            Place(midLabel, new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2));
            Place(toLabel, b);
            UpdateBoundsFromParts();
        }

        private static void Place(GoText label, PointF p)
        {
            if (label == null) return;
            RectangleF lb = label.Bounds;
            label.Bounds = new RectangleF(p.X - lb.Width / 2, p.Y - lb.Height, lb.Width, lb.Height);
        }

        public override void Paint(Graphics g, GoView view)
        {
            LayoutChildren(null);
            PointF a = RealLink.FromPoint, b = RealLink.ToPoint;
            if (Highlight && HighlightPen != null)
            {
                g.DrawLine(HighlightPen, a, b);
            }
            base.Paint(g, view);
            if (ToArrow && Pen != null)
            {
                double len = System.Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                if (len > 0)
                {
                    float ux = (float)((b.X - a.X) / len), uy = (float)((b.Y - a.Y) / len);
                    var tip = b;
                    var basis = new PointF(b.X - ux * ToArrowLength, b.Y - uy * ToArrowLength);
                    float w = ToArrowWidth / 2;
                    using (var brush = new SolidBrush(Pen.Color))
                    {
                        g.FillPolygon(brush, new[] { tip, new PointF(basis.X - uy * w, basis.Y + ux * w), new PointF(basis.X + uy * w, basis.Y - ux * w) });
                    }
                }
            }
        }
    }
}
