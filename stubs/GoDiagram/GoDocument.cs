// Plain stand-in for GoDiagram (Northwoods.Go): the model a view shows, its objects held in layers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go
{
    public class GoDocument : IEnumerable<GoObject>
    {
        private RectangleF bounds;

        public GoDocument()
        {
            Layers = new GoLayerCollection(this);
        }

        public GoLayerCollection Layers { get; }

        public GoLayer DefaultLayer => Layers.Default;

        /// <summary>Raised when an object or layer changed, so the views redraw.</summary>
        public event EventHandler Changed;

        internal void RaiseChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public int Count => Layers.Sum(l => l.Count);

        public void Add(GoObject obj)
        {
            DefaultLayer.Add(obj);
        }

        public void Remove(GoObject obj)
        {
            obj?.Layer?.Remove(obj);
        }

        /// <summary>Removes all objects and all layers but a new default one.</summary>
        public void Clear()
        {
            foreach (GoLayer l in Layers) l.Clear();
            Layers.Reset();
            RaiseChanged();
        }

        /// <summary>The area the document covers, as the views scroll it.</summary>
        public RectangleF Bounds
        {
            get { return bounds; }
            set { bounds = value; RaiseChanged(); }
        }

        public SizeF Size
        {
            get { return bounds.Size; }
            set { Bounds = new RectangleF(bounds.Location, value); }
        }

        public PointF TopLeft
        {
            get { return bounds.Location; }
            set { Bounds = new RectangleF(value, bounds.Size); }
        }

        /// <summary>The union of the bounds of all visible objects.</summary>
        public RectangleF ComputeBounds()
        {
            bool first = true;
            RectangleF r = RectangleF.Empty;
            foreach (GoObject o in this)
            {
                if (!o.CanView()) continue;
                r = first ? o.Bounds : RectangleF.Union(r, o.Bounds);
                first = false;
            }
            return r;
        }

        /// <summary>All objects of all layers, bottom layer first (a snapshot that can itself be enumerated).</summary>
        public GoDocumentEnumerator GetEnumerator() => new GoDocumentEnumerator(Layers.SelectMany(l => l).ToList());

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Enumerates the objects of a document; it can be used in foreach itself.</summary>
    public class GoDocumentEnumerator : IEnumerator<GoObject>, IEnumerable<GoObject>
    {
        private readonly List<GoObject> items;
        private int index = -1;

        internal GoDocumentEnumerator(List<GoObject> items)
        {
            this.items = items;
        }

        public GoObject Current => items[index];

        object IEnumerator.Current => Current;

        public bool MoveNext() => ++index < items.Count;

        public void Reset()
        {
            index = -1;
        }

        public void Dispose()
        {
        }

        public IEnumerator<GoObject> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
