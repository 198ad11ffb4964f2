/*
 * Base for editor logic that lets the user pick one row of a row collection in an id combobox and
 * add or delete rows with two buttons. The combobox selection defines CurrentRow. Any of the three
 * controls may be null, and then its handler is not attached. Adding and deleting both end in
 * InitializeFirst, which a subclass overrides to refill the combobox.
 * UpdateControlsForCurrentSelection runs on every selection change. Rows must be assigned before
 * either button is clicked.
 */
#region Using directives

using System;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

#endregion

namespace FOG.Project
{
  public abstract class FOGBaseRowDictionaryLogics : FOGRowLogicsBase
  {
    public FOGBaseRowDictionaryLogics(IFogElement element, FOGKeyValueCombobox idCombobox, Button addButton, Button deleteButton, IWin32Window parentWindow) : base(element, parentWindow)
    {
      m_idCombobox = idCombobox;
      m_addButton = addButton;
      m_deleteButton = deleteButton;
      if (idCombobox != null)
        idCombobox.SelectedIndexChanged += idCombobox_SelectedIndexChanged;
      if (addButton != null)
        addButton.Click += addButton_Click;
      if (deleteButton != null)
        deleteButton.Click += deleteButton_Click;
    }

    #region Component-access properties

    public IFogRowCollection Rows { get; set; }

    #endregion



    #region Event handlers

    public delegate void OnCurrentRowChanged();

    public event OnCurrentRowChanged CurrentRowChanged;

    /// <summary>
    /// Subscribers run synchronously; with none attached nothing happens.
    /// </summary>
    protected void RaiseOnCurrentRowChanged()
    {
      if (CurrentRowChanged != null)
        CurrentRowChanged();
    }

    #endregion

    #region Initialization

    public virtual void InitializeFirst(string selectedID)
    {
    }

    protected virtual void UpdateControlsForCurrentSelection()
    {
    }

    #endregion

    #region Current row selection

    public override IFogRow CurrentRow
    {
      get
      {
        // No selection, or a selected value that is not an IFogRow, yields null.
        return m_idCombobox.SelectedIndex >= 0 ? m_idCombobox.GetSelectedValue() as IFogRow : null;
      }
    }

    #endregion

    #region Deletion event listener etc.

    void deleteButton_Click(object sender, EventArgs e)
    {
      IFogRow currentRow = CurrentRow;
      if (currentRow != null)
      {
        RemoveRow(currentRow);
        // Passing null asks the override to reselect its default, which in FOGRowDictionaryLogics
        // is the first remaining item.
        InitializeFirst(null);
      }
    }

    protected virtual void RemoveRow(IFogRow row)
    {
      Rows.Remove(row);
    }

    #endregion

    // ===============================

    #region Addition event listener etc.

    void addButton_Click(object sender, EventArgs e)
    {
      // A null id from the request means no row is added.
      string newItemId = RequestNewRowId(m_addButton);
      if (newItemId != null)
        TryAddRowForID(newItemId);
    }

    protected virtual void TryAddRowForID(string newItemId)
    {
      // The new row starts as a clone of DefaultRow and gets the id. After the refill it is
      // reselected by that id.
      IFogRow newRow = DefaultRow.Clone();
      SetIDToRow(newRow, newItemId);
      Rows.Add(newRow);
      InitializeFirst(newItemId);
    }

    #endregion

    // ===============================

    #region Combobox-related listeners

    void idCombobox_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateControlsForCurrentSelection();
    }

    #endregion


    /// <summary>
    /// Detaches the three handlers attached in the constructor, using the same null checks, then
    /// drops Rows before base disposal.
    /// </summary>
    public override void Dispose()
    {
      if (m_idCombobox != null)
        m_idCombobox.SelectedIndexChanged -= idCombobox_SelectedIndexChanged;
      if (m_addButton != null)
        m_addButton.Click -= addButton_Click;
      if (m_deleteButton != null)
        m_deleteButton.Click -= deleteButton_Click;

      Rows = null;

      base.Dispose();
    }


    protected FOGKeyValueCombobox m_idCombobox;

    protected Button m_addButton;

    protected Button m_deleteButton;

    protected IFogRowCollection m_rows;
  }
}
