/*
 * Binds CheckBox and FogNumericControl controls to fields of the row selected in the id combobox.
 * AssociateControl records which field index each control name maps to. InitializeFirst refills
 * the combobox with non-deleted rows and selects one, and UpdateControlsForCurrentSelection copies
 * that row's fields into the controls. Edits in a bound control are written straight back into the
 * selected row by the change handlers. Rows has to be an IFogRowUniqueIdCollection for id lookups
 * and additions, which go through that cast.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
  public class FOGRowDictionaryLogics : FOGBaseRowDictionaryLogics
  {
    public FOGRowDictionaryLogics(IFogElement element, FOGKeyValueCombobox idCombobox, Button addButton, Button deleteButton, IWin32Window parentWindow) : base(element, idCombobox, addButton, deleteButton, parentWindow)
    {
    }

    public void AssociateControl(Control control, string fogFieldName)
    {
      AssociateControl(control, null, fogFieldName);
    }

    public void AssociateControl(Control control, object controlPart, string fogFieldName)
    {
      // Dictionary.Add throws if an equal binding was already associated, so each control and part
      // can be bound once.
      m_fieldIndexByControlName.Add(new ControlBinding(control.Name, controlPart), Element.Fields.FindESRIIndex(fogFieldName));
      RegisterControl(control, controlPart);
    }

    #region Internal refreshment

    public override void InitializeFirst(string selectedID)
    {
      // BeginUpdate and EndUpdate bracket the rebuild, and the finally block keeps them paired
      // even if a row access throws.
      m_idCombobox.BeginUpdate();
      try
      {
        m_idCombobox.Items.Clear();
        foreach (IFogRow row in Rows)
        {
          // Null rows and rows marked Deleted stay out of the list.
          if (row != null && row.RowStatus != FogRowStatuses.Deleted)
          {
            m_idCombobox.AddNamedItem(GetIDFromRow(row), row);
          }
        }
        m_idCombobox.AutoAdjustSizeToFit();

        if (!string.IsNullOrEmpty(selectedID))
        {
          // An id that is missing or names a deleted row falls back to the first item, as does a
          // null or empty id.
          IFogRow selectedRow = RowUniqueIdCollection[selectedID];
          if (selectedRow != null && selectedRow.RowStatus != FogRowStatuses.Deleted)
            m_idCombobox.SelectItemByValue(selectedRow);
          else
            m_idCombobox.SelectFirstItem();
        }
        else
          m_idCombobox.SelectFirstItem();
      }
      finally
      {
        m_idCombobox.EndUpdate();
      }

      UpdateControlsForCurrentSelection();
    }

    protected override void UpdateControlsForCurrentSelection()
    {
      // With nothing selected the controls keep their previous values, but the event is still
      // raised.
      if (m_idCombobox.SelectedIndex >= 0)
      {
        // Setting values here fires CheckedChanged or TextChanged, whose handlers write the value
        // back into the same row; a checkbox writes back the int 1 or 0.
        IFogRow row = CurrentRow;
        if (row != null)
        {
          // Column fields.
          foreach (KeyValuePair<ControlBinding, int> e in m_fieldIndexByControlName)
            SetControlValue(m_controlNameByControl.GetByStringSynonym(e.Key.ControlName), e.Key.ControlPart, row[e.Value]);
        }
      }

      RaiseOnCurrentRowChanged();
    }

    #endregion


    protected override void TryAddRowForID(string newItemId)
    {
      // The row is only shown after TryAddNewRowToUniqueIdCollection reports success.
      // InitializeNewRow is passed along as the hook for the new row.
      if (TryAddNewRowToUniqueIdCollection(newItemId, RowUniqueIdCollection, InitializeNewRow))
        InitializeFirst(newItemId);
    }

    protected virtual void InitializeNewRow(IFogRow row)
    {
    }

    protected IFogRowUniqueIdCollection RowUniqueIdCollection
    {
      // A Rows value of another collection type makes this cast throw InvalidCastException.
      get { return (IFogRowUniqueIdCollection)Rows; }
    }


    public override void Dispose()
    {
      // Each listener is removed while m_controlNameByControl can still resolve names, which is
      // why both maps are cleared only afterwards.
      foreach (ControlBinding controlBinding in m_fieldIndexByControlName.Keys)
      {
        RemoveControlEvent(m_controlNameByControl.GetByStringSynonym(controlBinding.ControlName), controlBinding.ControlPart);
      }
      m_fieldIndexByControlName = null;

      m_controlNameByControl = null;

      base.Dispose();
    }


    #region Control value processing

    protected override void AddControlEvent(Control control, object controlPart)
    {
      if (control is CheckBox)
        ((CheckBox)control).CheckedChanged += FOGRowDictionaryLogics_CheckedChanged;
      else if (control is FogNumericControl)
        ((FogNumericControl)control).TextChanged += FOGRowDictionaryLogics_TextChanged;
    }

    protected override void RemoveControlEvent(Control control, object controlPart)
    {
      if (control is CheckBox)
        ((CheckBox)control).CheckedChanged -= FOGRowDictionaryLogics_CheckedChanged;
      else if (control is FogNumericControl)
        ((FogNumericControl)control).TextChanged -= FOGRowDictionaryLogics_TextChanged;
    }

    protected override void SetControlValue(Control control, object controlPart, object value)
    {
      // Convert.ToBoolean turns null into false and any nonzero number into true; unsupported
      // control types are left untouched.
      if (control is CheckBox)
        ((CheckBox)control).Checked = Convert.ToBoolean(value);
      else if (control is FogNumericControl)
        ((FogNumericControl)control).Value = value;
    }

    protected override object GetControlValue(Control control, object controlPart)
    {
      // A checkbox is stored as the int 1 or 0, and unsupported control types yield null.
      if (control is CheckBox)
        return ((CheckBox)control).Checked ? 1 : 0;
      if (control is FogNumericControl)
        return ((FogNumericControl)control).Value;
      return null;
    }

    #endregion

    #region Control change event handlers

    void FOGRowDictionaryLogics_CheckedChanged(object sender, EventArgs e)
    {
      Control control = (Control)sender;
      if (CurrentRow != null)
      {
        var currentRow = CurrentRow;
        // The field is found through a binding built from the control name alone. The indexer
        // throws KeyNotFoundException when no equal binding is stored.
        currentRow[m_fieldIndexByControlName[new ControlBinding(control.Name)]] = GetControlValue(control, null);
      }
    }

    void FOGRowDictionaryLogics_TextChanged(object sender, EventArgs e)
    {
      Control control = (Control)sender;
      if (CurrentRow != null)
      {
        var currentRow = CurrentRow;
        currentRow[m_fieldIndexByControlName[new ControlBinding(control.Name)]] = GetControlValue(control, null);
      }
    }

    #endregion


    IDictionary<ControlBinding, int> m_fieldIndexByControlName = new Dictionary<ControlBinding, int>();
  }
}
