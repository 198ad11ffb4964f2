/*
 * Base class for a typed collection of drawable construct objects, adding geometry queries and
 * selection on top of a plain list. Items added through Add receive the collection's MaxEnvelope,
 * and setting MaxEnvelope later pushes the new envelope to every item. Add and Clear raise
 * NeedRecalculateParameters. While that flag is set, the indexer, extent, hit-test and select-all
 * paths first call the overridable RecalculateCollectionParameters. A derived class supplies
 * FindIntersectingItemIndex, which both FindIntersectingItemId overloads rely on.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
  #region Usings

  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using FOG.GraphControls.CoordinatePrimitive;
  using FOG.Interfaces;

  #endregion

  internal abstract class ConstructPrimitiveArray<T> : IConstructPrimitiveArray<T> where T : class, IConstructObject
  {
    #region Fields

    protected readonly List<T> m_objects = new List<T>();

    private bool m_isEmpty;
    #endregion

    #region Constructors and Destructors

    protected ConstructPrimitiveArray()
    {
      m_isEmpty = true;
      NeedRecalculateParameters = true;
    }
    #endregion

    #region Public methods

    #region Collection methods

    public void AddRange(IEnumerable<T> constructObjects)
    {
      foreach (var constructObject in constructObjects)
        Add(constructObject);
    }

    /// <summary>
    /// Null items are ignored. The item is given the collection's envelope object before it is
    /// stored, so items and collection refer to the same envelope.
    /// </summary>
    public void Add(T constructObject)
    {
      if (constructObject == null)
        return;

      constructObject.MaxEnvelope = m_maxEnvelope;
      m_objects.Add(constructObject);
      m_isEmpty = false;
      NeedRecalculateParameters = true;
    }
    #endregion

    #region Public properties

    public bool IsEmpty
    {
      get { return m_isEmpty; }
    }

    public int Count
    {
      get { return m_objects.Count; }
    }

    /// <summary>
    /// Pending parameters are recalculated before the lookup. An index outside 0..Count-1 gives
    /// null instead of an exception.
    /// </summary>
    public T this[int index]
    {
      get
      {
        if (NeedRecalculateParameters)
        {
          RecalculateCollectionParameters();
        }

        if ((index < 0) || (index >= Count))
        {
          return null;
        }

        return m_objects[index];
      }
    }

    protected IDomain2D m_maxEnvelope = new Domain2D();
    public IDomain2D MaxEnvelope
    {
      get
      {
        return m_maxEnvelope;
      }
      // Reassigns the envelope on every item already held, so items added before and after the
      // change share it.
      set
      {
        m_maxEnvelope = value;
        foreach (T constructObject in m_objects)
        {
          constructObject.MaxEnvelope = m_maxEnvelope;
        }
      }
    }

    public void Clear()
    {
      m_objects.Clear();
      m_isEmpty = true;
      NeedRecalculateParameters = true;
    }
    #endregion

    #region Protected properties
    /// <summary>
    /// This class only ever sets the flag to true. Because the setter is protected, only a derived
    /// RecalculateCollectionParameters can clear it; the base version does nothing.
    /// </summary>
    protected bool NeedRecalculateParameters { get; set; }
    #endregion

    #region Protected methods

    protected virtual void RecalculateCollectionParameters()
    {
    }
    #endregion

    #region IEnumerable<T> Members

    public IEnumerator<T> GetEnumerator()
    {
      return m_objects.GetEnumerator();
    }
    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_objects.GetEnumerator();
    }
    #endregion

    #region IGraphicalItem Members

    /// <summary>
    /// Items with a null extent are skipped, and null is returned when no item reports one. The
    /// first non-null extent becomes the result, and each later one is passed to its UnionWith.
    /// </summary>
    public IDomain2D GetElementExtent()
    {
      IDomain2D result = null;
      if (NeedRecalculateParameters)
      {
        RecalculateCollectionParameters();
      }
      foreach (var item in m_objects)
      {
        var currElementExtent = item.GetElementExtent();
        if (currElementExtent == null)
        {
          continue;
        }
        if (result == null)
        {
          result = currElementExtent;
        }
        else
        {
          result.UnionWith(currElementExtent);
        }
      }
      return result;
    }

    /// <summary>
    /// First item with the id, or null.
    /// </summary>
    public T FindFirstById(string id)
    {
      return m_objects.FirstOrDefault(item => item.ID == id);
    }

    /// <summary>
    /// Every item with the id, with its position; a profile can pass the same element twice.
    /// </summary>
    public IList<IIndexedConstructObject<T>> FindAllById(string id)
    {
      var result = new List<IIndexedConstructObject<T>>();
      for (int itemIndex = 0; itemIndex < m_objects.Count; itemIndex++)
      {
        if (m_objects[itemIndex].ID == id)
          result.Add(new IndexedConstructObject<T>(itemIndex, m_objects[itemIndex]));
      }
      return result;
    }

    /// <summary>
    /// The ids of the items, each once, quoted for an SQL IN list: 'a','b'.
    /// </summary>
    public string GetObjectString()
    {
      // Null ids are dropped and duplicates removed before quoting, and embedded single quotes are
      // doubled: ids a, o'k, a give 'a','o''k'. An empty collection gives an empty string.
      return string.Join(",", m_objects.Where(item => item.ID != null).Select(item => item.ID).Distinct()
        .Select(id => "'" + id.Replace("'", "''") + "'").ToArray());
    }

    /// <summary>
    /// Id of the item the domain hits, or an empty string.
    /// </summary>
    public string FindIntersectingItemId(IDomain2D domain2D)
    {
      if (NeedRecalculateParameters)
      {
        RecalculateCollectionParameters();
      }
      int index = FindIntersectingItemIndex(domain2D);
      // A negative index means no hit. A hit item with a null id also yields an empty string.
      return index >= 0 ? m_objects[index].ID ?? string.Empty : string.Empty;
    }

    /// <summary>
    /// Id of the item at the point, within a hundredth of the collection's width, or an empty
    /// string.
    /// </summary>
    public string FindIntersectingItemId(IPoint2D point2D)
    {
      if (point2D == null)
      {
        return string.Empty;
      }
      // The tolerance is 1% of the envelope width, or 0 without an envelope. For example, a width
      // of 500 gives 5, so the point (10, 10) is tested as a box from (5, 5) with both extents 10.
      double tolerance = m_maxEnvelope != null ? m_maxEnvelope.SizeX / 100 : 0;
      return FindIntersectingItemId(new Domain2D(point2D.X - tolerance, point2D.Y - tolerance, 2 * tolerance, 2 * tolerance));
    }

    public string[] GetIdsAsArray()
    {
      // Unlike GetObjectString, this keeps null ids and duplicates, in list order.
      IEnumerable<string> locIds = from item in m_objects.Cast<T>() select item.ID;
      return locIds.ToArray();
    }
    #endregion

    #region ISelectable Members
    /// <summary>
    /// Linear scan by each item's GetDistance. The strict comparison keeps the lowest index on
    /// ties, e.g. distances 3, 1, 1 give index 1. A null point or an empty collection gives -1.
    /// </summary>
    public int FindNearest(IPoint2D point2D)
    {
      int result = -1;
      if (point2D != null)
      {
        double minMetric = double.MaxValue;
        for (int itemIndex = 0; itemIndex < Count; itemIndex++)
        {
          T item = m_objects[itemIndex];
          double currItemMetric = item.GetDistance(point2D);
          if (currItemMetric < minMetric)
          {
            result = itemIndex;
            minMetric = currItemMetric;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Same scan as FindNearest, but unselected items are skipped, so -1 also means no item is
    /// selected.
    /// </summary>
    private int FindNearestSelected(IPoint2D point2D)
    {
      int result = -1;
      if (point2D != null)
      {
        double minMetric = double.MaxValue;
        for (int itemIndex = 0; itemIndex < Count; itemIndex++)
        {
          T item = m_objects[itemIndex];
          if (!item.IsSelected)
          {
            continue;
          }
          double currItemMetric = m_objects[itemIndex].GetDistance(point2D);
          if (currItemMetric < minMetric)
          {
            result = itemIndex;
            minMetric = currItemMetric;
          }
        }
      }
      return result;
    }

    #region Public properties

    public bool IsSelected
    {
      get
      {
        bool result = false;
        for (int itemIndex = 0; itemIndex < Count; itemIndex++)
        {
          result |= m_objects[itemIndex].IsSelected;
        }
        return result;
      }
      set
      {
        if (value)
        {
          SelectAll();
        }
        else
        {
          DeselectAll();
        }
      }
    }

    /// <summary>
    /// The |= operator does not short-circuit, so UnSelect runs on every item. The result is true
    /// if any call returned true; SelectAll below works the same way with Select.
    /// </summary>
    public bool DeselectAll()
    {
      bool result = false;
      if (NeedRecalculateParameters)
      {
        RecalculateCollectionParameters();
      }
      foreach (T item in m_objects)
      {
        result |= item.UnSelect();
      }
      return result;
    }

    public bool SelectAll()
    {
      bool result = false;
      if (NeedRecalculateParameters)
      {
        RecalculateCollectionParameters();
      }
      foreach (T item in m_objects)
      {
        result |= item.Select();
      }
      return result;
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// FindIntersectingItemId treats any negative return as no hit.
    /// </summary>
    protected abstract int FindIntersectingItemIndex(IDomain2D domain2D);
    /// <summary>
    /// Goes through the indexer, so pending parameters are recalculated and an out-of-range index
    /// returns false.
    /// </summary>
    private bool Select(int index)
    {
      T item = this[index];
      if (item != null)
      {
        return item.Select();
      }
      return false;
    }
    /// <summary>
    /// Only the single nearest item is selected, however far it is from the point.
    /// </summary>
    public bool Select(IPoint2D point2D)
    {
      int currIndex = FindNearest(point2D);
      if (currIndex >= 0)
      {
        return Select(currIndex);
      }
      return false;
    }
    /// <summary>
    /// Each item decides from the domain itself. Every item is visited, and the result is true if
    /// any reported a selection.
    /// </summary>
    public bool Select(IDomain2D domain2D)
    {
      bool result = false;
      for (int itemIndex = 0; itemIndex < m_objects.Count; itemIndex++)
      {
        result |= m_objects[itemIndex].Select(domain2D);
      }
      return result;
    }
    #endregion
    #endregion
    #endregion
  }
}
