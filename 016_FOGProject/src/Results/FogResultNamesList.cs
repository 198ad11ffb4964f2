/*
 * Presents a result-names dataset of a concrete type T as a list of IFogResultName. Every add,
 * delete and clear goes into the dataset's Items and then calls Save, and DoSave writes through
 * the dataset. Loading clears the current selection before the dataset reloads. Once a dataset is
 * assigned, item changes inside it are forwarded as result-name value changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Results {
  public class FogResultNamesList<T> : FogResultNamesList, IFogResultNamesList<T> where T : IFogResultName {
    private IFogSimpleRowProviderDataset<T> m_resultNamesDataset;
    public IFogSimpleRowProviderDataset<T> ResultNamesDataset {
      get {
        return m_resultNamesDataset;
      }
      set {
        m_resultNamesDataset = value;
        if (m_resultNamesDataset != null) {
          // Only a non-null dataset is subscribed; Dispose removes this handler again.
          m_resultNamesDataset.Items.ItemChanged += Items_ItemChanged;
        }
      }
    }
    private void Items_ItemChanged(object sender, EventArgs e) {
      OnResultNameValueChanged(sender, e);
    }
    protected override void LoadEntireResultListFromRepository() {
      AssignCurrent(null);
      ResultNamesDataset.LoadData();
    }
    protected override void DoSave() {
      ResultNamesDataset.SaveData();
    }
    public override IEnumerable<IFogResultName> Items {
      get {
        return ResultNamesDataset.ActualItems.Cast<IFogResultName>();
      }
    }
    public override void Add(IFogResultName item) {
      // The item must be a T, otherwise the cast throws InvalidCastException.
      ResultNamesDataset.Items.Add((T)item);
      Save();
    }
    public override void Delete(IFogResultName item) {
      // Clearing Current first keeps it from pointing at an item that is no longer in the dataset.
      if (Current == item) {
        Current = null;
      }
      ResultNamesDataset.Items.Remove((T)item);
      Save();
    }
    public override void Clear() {
      Current = null;
      ResultNamesDataset.Items.RemoveAll();
      Save();
    }
    protected override void Dispose(bool disposing) {
      if (disposing && m_resultNamesDataset != null) {
        m_resultNamesDataset.Items.ItemChanged -= Items_ItemChanged;
      }
      ResultNamesDataset = null;
      base.Dispose(disposing);
    }
  }
}
