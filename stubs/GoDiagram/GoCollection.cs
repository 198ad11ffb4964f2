// Plain stand-in for GoDiagram (Northwoods.Go): collections of diagram objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Northwoods.Go
{
    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
        GoCollectionEnumerator Backwards { get; }
    }

    /// <summary>Enumerates a snapshot of objects, in either direction.</summary>
    public class GoCollectionEnumerator : IEnumerable<GoObject>
    {
        private readonly List<GoObject> items;

        internal GoCollectionEnumerator(IEnumerable<GoObject> items, bool backwards)
        {
            this.items = items.ToList();
            if (backwards) this.items.Reverse();
        }

        public IEnumerator<GoObject> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class GoCollection : IGoCollection
    {
        protected readonly List<GoObject> items = new List<GoObject>();

        public int Count => items.Count;

        public virtual void Add(GoObject obj)
        {
            if (obj != null && !items.Contains(obj)) items.Add(obj);
        }

        public virtual void Remove(GoObject obj)
        {
            items.Remove(obj);
        }

        public virtual void Clear()
        {
            items.Clear();
        }

        public bool Contains(GoObject obj) => items.Contains(obj);

        public GoObject First => items.Count > 0 ? items[0] : null;

        public GoCollectionEnumerator Backwards => new GoCollectionEnumerator(items, true);

        public IEnumerator<GoObject> GetEnumerator() => items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The selected objects of a view; the first one selected is the primary selection.</summary>
    public class GoSelection : GoCollection
    {
        private readonly GoView view;

        public GoSelection(GoView view)
        {
            this.view = view;
        }

        public GoView View => view;

        public GoObject Primary => First;

        /// <summary>
        /// Only stores the object and raises the view's event. GoDiagram also gives a newly
        /// selected object its selection handles, which this stub never draws.
        /// </summary>
        public override void Add(GoObject obj)
        {
            if (obj == null || Contains(obj)) return;
            base.Add(obj);
            view?.RaiseObjectGotSelection(obj);
            view?.Invalidate();
        }

        public override void Remove(GoObject obj)
        {
            if (!Contains(obj)) return;
            base.Remove(obj);
            view?.RaiseObjectLostSelection(obj);
            view?.Invalidate();
        }

        /// <summary>Makes the object the only selected one.</summary>
        public void Select(GoObject obj)
        {
            Clear();
            Add(obj);
        }

        public override void Clear()
        {
            foreach (GoObject o in items.ToList()) Remove(o);
        }
    }
}
