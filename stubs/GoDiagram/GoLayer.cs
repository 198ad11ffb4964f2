// Plain stand-in for GoDiagram (Northwoods.Go): the layers of a document, drawn bottom to top.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Northwoods.Go
{
    public class GoLayer : IEnumerable<GoObject>
    {
        private readonly List<GoObject> objects = new List<GoObject>();
        private bool visible = true;

        internal GoLayer(GoDocument document)
        {
            Document = document;
        }

        public GoDocument Document { get; }

        /// <summary>Any value the program tags the layer with.</summary>
        public object Identifier { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Document?.RaiseChanged(); }
        }

        public bool AllowSelect { get; set; } = true;

        public int Count => objects.Count;

        public void Add(GoObject obj)
        {
            if (obj == null || objects.Contains(obj)) return;
            obj.Layer?.Remove(obj);
            obj.Layer = this;
            objects.Add(obj);
            Document?.RaiseChanged();
        }

        public void Remove(GoObject obj)
        {
            if (objects.Remove(obj))
            {
                obj.Layer = null;
                Document?.RaiseChanged();
            }
        }

        public void Clear()
        {
            foreach (GoObject o in objects) o.Layer = null;
            objects.Clear();
            Document?.RaiseChanged();
        }

        public GoLayerEnumerator Backwards => new GoLayerEnumerator(objects, true);

        public IEnumerator<GoObject> GetEnumerator() => objects.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Enumerates a snapshot of a layer's objects.</summary>
    public class GoLayerEnumerator : IEnumerable<GoObject>
    {
        private readonly List<GoObject> items;

        internal GoLayerEnumerator(IEnumerable<GoObject> items, bool backwards)
        {
            this.items = items.ToList();
            if (backwards) this.items.Reverse();
        }

        public IEnumerator<GoObject> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private readonly List<GoLayer> layers = new List<GoLayer>();
        private readonly GoDocument document;

        internal GoLayerCollection(GoDocument document)
        {
            this.document = document;
            Default = new GoLayer(document);
            layers.Add(Default);
        }

        internal GoLayer Default { get; private set; }

        public int Count => layers.Count;

        public GoLayer Top => layers[layers.Count - 1];

        public GoLayer Bottom => layers[0];

        public GoLayer CreateNewLayerAfter(GoLayer after)
        {
            var layer = new GoLayer(document);
            int i = layers.IndexOf(after);
            layers.Insert(i < 0 ? layers.Count : i + 1, layer);
            return layer;
        }

        public GoLayer CreateNewLayerBefore(GoLayer before)
        {
            var layer = new GoLayer(document);
            int i = layers.IndexOf(before);
            layers.Insert(i < 0 ? 0 : i, layer);
            return layer;
        }

        public GoLayer Find(object identifier) => layers.FirstOrDefault(l => Equals(l.Identifier, identifier));

        internal void Reset()
        {
            Default = new GoLayer(document);
            layers.Clear();
            layers.Add(Default);
        }

        public IEnumerator<GoLayer> GetEnumerator() => layers.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
