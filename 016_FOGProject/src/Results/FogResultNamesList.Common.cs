using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Results {
  /// <summary>
  /// Registry of result names with at most one current entry. The entry marked IsCurrent in the
  /// repository is the current one; making another entry current clears the mark of all others
  /// and saves. CurrentResultManagerObjectChanged fires when the current result changes,
  /// ResultNameChanged when a stored name changes.
  /// </summary>
  public abstract class FogResultNamesList : IFogResultNamesList {
    private IFogResultName m_current;

    #region members the typed list supplies

    protected abstract void LoadEntireResultListFromRepository();
    protected abstract void DoSave();
    public abstract IEnumerable<IFogResultName> Items { get; }
    public abstract void Add(IFogResultName item);
    public abstract void Delete(IFogResultName item);
    public abstract void Clear();

    #endregion

    #region current result

    public IFogResultName Current {
      get {
        return m_current;
      }
      set {
        if (ReferenceEquals(value, m_current)) {
          return;
        }
        MarkAsOnlyCurrent(value);
        AssignCurrent(value);
        Save();
        OnCurrentResultManagerObjectChanged();
      }
    }

    /// <summary>
    /// Sets the current entry without marking, saving or raising events.
    /// </summary>
    protected void AssignCurrent(IFogResultName item) {
      m_current = item;
    }

    private void MarkAsOnlyCurrent(IFogResultName item) {
      foreach (var resultName in Items.ToList()) {
        if (!ReferenceEquals(resultName, item) && resultName.IsCurrent) {
          resultName.IsCurrent = false;
        }
      }
      if (item != null && !item.IsCurrent) {
        item.IsCurrent = true;
      }
    }

    private IFogResultName FindMarkedCurrent() {
      return Items.FirstOrDefault(resultName => resultName.IsCurrent);
    }

    private static bool IsSameResult(IFogResultName first, IFogResultName second) {
      if (first == null || second == null) {
        return first == null && second == null;
      }
      return string.Equals(first.GUID, second.GUID, StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    #region IFogResultNamesList

    /// <summary>
    /// Reloads the list; the entry marked current becomes current, and the change event fires
    /// when that is another result than before.
    /// </summary>
    public void Update() {
      var previous = m_current;
      LoadEntireResultListFromRepository();
      var marked = FindMarkedCurrent();
      AssignCurrent(marked);
      if (!IsSameResult(previous, marked)) {
        OnCurrentResultManagerObjectChanged();
      }
    }

    /// <summary>
    /// Reloads the list; the current result stays the same (its reloaded entry), even when
    /// another entry is marked current. No event fires.
    /// </summary>
    public void UpdateNotChangingCurrent() {
      var previous = m_current;
      LoadEntireResultListFromRepository();
      AssignCurrent(previous == null ? null : Items.FirstOrDefault(resultName => IsSameResult(resultName, previous)));
    }

    /// <summary>
    /// Makes the entry marked current the current result (none if no entry is marked) and
    /// saves the marks.
    /// </summary>
    public void UpdateCurrentResult() {
      var marked = FindMarkedCurrent();
      if (!ReferenceEquals(marked, m_current)) {
        MarkAsOnlyCurrent(marked);
        AssignCurrent(marked);
        Save();
        OnCurrentResultManagerObjectChanged();
      } else {
        Save();
      }
    }

    public void Save() {
      DoSave();
    }

    /// <summary>
    /// The item becomes the only entry marked current, is added (and saved) and becomes the
    /// current result.
    /// </summary>
    public void AddNewCurrentItem(IFogResultName item) {
      MarkAsOnlyCurrent(item);
      Add(item);
      AssignCurrent(item);
      OnCurrentResultManagerObjectChanged();
    }

    public event EventHandler CurrentResultManagerObjectChanged;

    public event EventHandler ResultNameChanged;

    #endregion

    #region events

    private void OnCurrentResultManagerObjectChanged() {
      var handler = CurrentResultManagerObjectChanged;
      if (handler != null) {
        handler(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Forwards a change of a stored name with its original sender and arguments.
    /// </summary>
    protected void OnResultNameValueChanged(object sender, EventArgs e) {
      var handler = ResultNameChanged;
      if (handler != null) {
        handler(sender, e);
      }
    }

    #endregion

    #region IDisposable

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing) {
      m_current = null;
      if (disposing) {
        CurrentResultManagerObjectChanged = null;
        ResultNameChanged = null;
      }
    }

    #endregion
  }
}
