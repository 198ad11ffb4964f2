// Plain stand-in for GoDiagram (Northwoods.Go): a group of parts moved and painted together.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    public class GoGroup : GoObject, IEnumerable<GoObject>
    {
        private readonly List<GoObject> parts = new List<GoObject>();
        private bool moving;

        public int Count => parts.Count;

        public GoObject First => parts.Count > 0 ? parts[0] : null;

        public virtual void Add(GoObject part)
        {
            if (part == null || parts.Contains(part))
            {
                return;
            }
            part.Parent = this;
            parts.Add(part);
            LayoutChildren(null);
            Changed();
        }

        public virtual void Remove(GoObject part)
        {
            if (parts.Remove(part))
            {
                part.Parent = null;
                Changed();
            }
        }

        /// <summary>Places the parts after one of them changed; the base leaves them where they are.</summary>
        public virtual void LayoutChildren(GoObject childChanged)
        {
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (moving)
            {
                return;
            }
            moving = true;
            float dx = Bounds.X - old.X, dy = Bounds.Y - old.Y;
            float sx = old.Width > 0 ? Bounds.Width / old.Width : 1, sy = old.Height > 0 ? Bounds.Height / old.Height : 1;
            foreach (GoObject p in parts)
            {
                RectangleF b = p.Bounds;
                p.Bounds = new RectangleF(Bounds.X + (b.X - old.X) * sx, Bounds.Y + (b.Y - old.Y) * sy, b.Width * sx, b.Height * sy);
            }
            if (dx != 0 || dy != 0 || sx != 1 || sy != 1)
            {
                LayoutChildren(null);
            }
            moving = false;
        }

        /// <summary>Sets the group's bounds to the union of its visible parts.</summary>
        protected void UpdateBoundsFromParts()
        {
            bool first = true;
            RectangleF r = RectangleF.Empty;
            foreach (GoObject p in parts)
            {
                if (!p.Visible) continue;
                r = first ? p.Bounds : RectangleF.Union(r, p.Bounds);
                first = false;
            }
            if (!first)
            {
                moving = true;
                base.Bounds = r;
                moving = false;
            }
        }

        public override bool ContainsPoint(PointF p)
        {
            foreach (GoObject part in parts)
            {
                if (part.Visible && part.ContainsPoint(p)) return true;
            }
            return false;
        }

        /// <summary>The part under the point, front-most first.</summary>
        public virtual GoObject PickPart(PointF p)
        {
            for (int i = parts.Count - 1; i >= 0; i--)
            {
                if (parts[i].Visible && parts[i].ContainsPoint(p)) return parts[i];
            }
            return null;
        }

        public override void Paint(Graphics g, GoView view)
        {
            foreach (GoObject p in parts)
            {
                if (p.Visible) p.Paint(g, view);
            }
        }

        public IEnumerator<GoObject> GetEnumerator() => parts.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => parts.GetEnumerator();
    }
}
