/*
 * Binds form controls to the fields of a single row held in Row, covering checkboxes, domain
 * controls, numeric controls, date pickers, text boxes and key-value comboboxes. Assigning Row
 * pushes every bound field into its control with m_loadingRow set. Unless NoImplicitRowUpdates is
 * true, each later change event writes the control's value straight back into the row through
 * ProcessOrdinaryValueChange, while SaveControlsToRow copies every control into the row in one
 * pass. A binding may carry a ControlValueDeriver or ControlValueSetter that replaces the default
 * conversion in one direction. AddControlDependency makes a change in one control also rewrite the
 * fields of the controls that depend on it.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

#endregion

namespace FOG.Project
{
  /// <summary>
  /// Class encapsulating work on forms where edited is a single <see cref="IFogRow"/>.
  /// For any in DB different row <see cref="FOGRowDictionaryLogics"/>.
  /// </summary>
  public class FOGSingleRowLogics : FOGRowLogicsBase
  {
    #region ctor()

    public FOGSingleRowLogics(IFogElement element, IWin32Window parentWindow) : base(element, parentWindow)
    {
      // By default a checked checkbox is written to the row as the short 1.
      BoolTrueNumericReplacement = 1;
    }

    #endregion

    #region Control dependency (hierarchy)

    /// <summary>
    /// Changes in the value of other control is propagated to a value of the dependent control.
    /// </summary>
    public void AddControlDependency(Control dependentControl, Control otherControl)
    {
      // Dependencies are keyed by the other control's name with no part, the same form of binding
      // ProcessOrdinaryValueChange builds from the sender.
      ControlBinding controlBinding = new ControlBinding(otherControl.Name, null);
      List<ControlBinding> dependentControls;
      if (!m_dependentControlsByOther.TryGetValue(controlBinding, out dependentControls))
        m_dependentControlsByOther[controlBinding] = dependentControls = new List<ControlBinding>();
      dependentControls.Add(new ControlBinding(dependentControl.Name, null));
      // Only the other control is registered for change events. The dependent's field is written
      // only if it was associated separately.
      RegisterControl(otherControl, null);
    }

    #endregion
    
    #region Class-specific delegates

    /// <summary>
    /// A deriver computes the row value from a control in place of GetControlValue; a setter
    /// receives the raw row value in place of SetControlValue.
    /// </summary>
    public delegate object ControlValueDeriver(Control control);

    public delegate void ControlValueSetter(Control control, object originalRowValue);

    #endregion

    #region Initialization


    public void AssociateControl(Control control, string fogFieldName, ControlValueDeriver controlValueDeriver)
    {
      AssociateControl(control, fogFieldName, controlValueDeriver, null);
    }

    public void AssociateControl(Control control, string fogFieldName, ControlValueSetter controlValueSetter)
    {
      AssociateControl(control, fogFieldName, null, controlValueSetter);
    }

    public void AssociateControl(Control control, string fogFieldName, ControlValueDeriver controlValueDeriver, ControlValueSetter controlValueSetter)
    {
      // Custom bindings always use no control part. Either delegate may be null, and then the
      // default conversion is used in that direction.
      ControlBinding controlBinding = new ControlBindingWithSetters(control.Name)
      {
        ControlValueDeriver = controlValueDeriver,
        ControlValueSetter = controlValueSetter
      };
      // Any negative index stored here makes the load and save loops skip the binding.
      m_fieldIndexByControlName.Add(controlBinding, Element.Fields.FindESRIIndex(fogFieldName));
      RegisterControl(control, controlBinding.ControlPart);
    }

    public void AssociateControl(Control control, string fogFieldName)
    {
      AssociateControl(control, null, fogFieldName);
    }

    public void AssociateControl(Control control, object controlPart, string fogFieldName)
    {
      m_fieldIndexByControlName.Add(new ControlBinding(control.Name, controlPart), Element.Fields.FindESRIIndex(fogFieldName));
      RegisterControl(control, controlPart);
    }

    /// <summary>
    /// Property containing information about what is used to replace a boolean true value in native numeric context.
    /// </summary>
    public short BoolTrueNumericReplacement { get; set; }

    public IFogRow Row
    {
      get
      {
        return m_row;
      }
      set
      {
        m_row = value;
        // Setting Row reloads every bound control at once; a null row leaves the controls
        // unchanged. The change events this raises do not write back into the row.
        m_loadingRow = true;
        // The finally block clears the flag even when a setter throws, so later user edits are
        // written again.
        try { UpdateControlsForCurrentSelection(); }
        finally { m_loadingRow = false; }
      }
    }

    /// <summary>
    /// Read each time a listener would be added or removed. While true, controls get no listeners
    /// and their edits reach the row only through SaveControlsToRow.
    /// </summary>
    public bool NoImplicitRowUpdates { get; set; }

    public void SaveControlsToRow()
    {
      // Without a row nothing is saved.
      IFogRow row = CurrentRow;
      if (row != null)
      {
        Control control;
        foreach (KeyValuePair<ControlBinding, int> controlEntry in m_fieldIndexByControlName)
        {
          if (controlEntry.Value >= 0)
          {
            control = m_controlNameByControl.GetByStringSynonym(controlEntry.Key.ControlName);
            // A binding's deriver, when present, wins over the type-based GetControlValue.
            if (controlEntry.Key is ControlBindingWithSetters && ((ControlBindingWithSetters)controlEntry.Key).ControlValueDeriver != null)
              row[controlEntry.Value] = ((ControlBindingWithSetters) controlEntry.Key).ControlValueDeriver(control);
            else
              row[controlEntry.Value] = GetControlValue(control, controlEntry.Key.ControlPart);
          }
        }
      }
    }

    protected virtual void UpdateControlsForCurrentSelection()
    {
      IFogRow row = CurrentRow;
      if (row != null)
      {
        Control control;
        foreach (KeyValuePair<ControlBinding, int> controlEntry in m_fieldIndexByControlName)
        {
          if (controlEntry.Value >= 0)
          {
            control = m_controlNameByControl.GetByStringSynonym(controlEntry.Key.ControlName);
            // A binding's setter, when present, receives the raw field value instead of
            // SetControlValue.
            if (controlEntry.Key is ControlBindingWithSetters && ((ControlBindingWithSetters)controlEntry.Key).ControlValueSetter != null)
              ((ControlBindingWithSetters)controlEntry.Key).ControlValueSetter(control, row[controlEntry.Value]);
            else
              SetControlValue(control, controlEntry.Key.ControlPart, row[controlEntry.Value]);
          }
        }
      }
    }


    /// <summary>
    /// Class extending <see cref="FOGRowLogicsBase.ControlBinding"/> with custom get/set handlers.
    /// </summary>
    protected class ControlBindingWithSetters : ControlBinding
    {
      /// <summary>
      /// Stored as a key in m_fieldIndexByControlName. ProcessOrdinaryValueChange reaches its
      /// delegates by scanning the keys for one equal to a plain binding.
      /// </summary>
      public ControlBindingWithSetters(string controlName) : this(controlName, null)
      {
      }

      public ControlBindingWithSetters(string controlName, object controlPart) : base(controlName, controlPart)
      {
      }

      public ControlValueDeriver ControlValueDeriver { get; set; }

      public ControlValueSetter ControlValueSetter { get; set; }
    }
    #endregion

    // =================================

    #region Current row selection

    /// <summary>
    /// Standard <see cref="IFogRow"/> property defined by <see cref="FOGRowLogicsBase"/>.
    /// </summary>
    public override IFogRow CurrentRow
    {
      get { return m_row; }
    }

    #endregion

    // =================================

    #region Control value processing

    /// <summary>
    /// An adding event by row helper's type.
    /// </summary>
    /// <param name="control">A control to add a listener for.</param>
    protected override void AddControlEvent(Control control, object controlPart)
    {
      if (NoImplicitRowUpdates)
        return;
      // FOGKeyValueCombobox has no branch here, so its value reaches the row only through
      // SaveControlsToRow.
      if (control is CheckBox)
        ((CheckBox)control).CheckedChanged += CheckBoxValueChanged;
      else if (control is FOGDomainControl)
        ((FOGDomainControl)control).SelectedIndexChanged += ComboboxSelectedIndexChanged;
      else if (control is FogNumericControl)
        control.TextChanged += TextBoxValueChanged;
      else if (control is DateTimePicker)
        ((DateTimePicker)control).ValueChanged += DateTimeValueChanged;
      else if (control is TextBox)
        control.TextChanged += TextBoxValueChanged;
    }

    /// <summary>
    /// A removing event by row helper's type.
    /// </summary>
    /// <param name="control">A control to remove a listener from.</param>
    protected override void RemoveControlEvent(Control control, object controlPart)
    {
      if (NoImplicitRowUpdates)
        return;
      if (control is CheckBox)
        ((CheckBox)control).CheckedChanged -= CheckBoxValueChanged;
      else if (control is FOGDomainControl)
        ((FOGDomainControl)control).SelectedIndexChanged -= ComboboxSelectedIndexChanged;
      else if (control is FogNumericControl)
        control.TextChanged -= TextBoxValueChanged;
      else if (control is DateTimePicker)
        ((DateTimePicker)control).ValueChanged -= DateTimeValueChanged;
      else if (control is TextBox)
        control.TextChanged -= TextBoxValueChanged;
    }

    /// <summary>
    /// Control value setter by row helper's type.
    /// </summary>
    /// <param name="control">A control to set a value to.</param>
    /// <param name="value">A value to set to the control.</param>
    protected override void SetControlValue(Control control, object controlPart, object value)
    {
      // Null values become false for a checkbox, index 0 for a domain control, the current time
      // for a date picker and an empty string for a text box. Convert.ToBoolean also turns any
      // nonzero number into true.
      if (control is CheckBox)
        ((CheckBox)control).Checked = Convert.ToBoolean(value);
      else if (control is FOGDomainControl)
      {
        ((FOGDomainControl)control).SelectedDomainValue = value;
        if (value == null)
          ((FOGDomainControl)control).SelectedDomainIndex = 0;
      }
      else if (control is FogNumericControl)
        ((FogNumericControl)control).Value = value;
      else if (control is DateTimePicker)
        ((DateTimePicker)control).Value = value != null ? Convert.ToDateTime(value) : DateTime.Now;
      else if (control is TextBox)
        control.Text = value != null ? value.ToString() : string.Empty;
      else if (control is FOGKeyValueCombobox)
        ((FOGKeyValueCombobox) control).SelectItemByValue(value);
    }

    /// <summary>
    /// Control value getter by associated row type.
    /// </summary>
    /// <param name="control">A control to get a value from.</param>
    /// <returns>A value retrieved.</returns>
    protected override object GetControlValue(Control control, object controlPart)
    {
      // A checked box yields BoolTrueNumericReplacement and an unchecked one (short)0, so with the
      // replacement set to -1 a checked box writes -1.
      if (control is CheckBox)
        return ((CheckBox)control).Checked ? BoolTrueNumericReplacement : (short)0;
      if (control is FOGDomainControl)
        return ((FOGDomainControl)control).SelectedDomainValue;
      if (control is FogNumericControl)
        return ((FogNumericControl)control).Value;
      if (control is DateTimePicker)
        return ((DateTimePicker)control).Value;
      // Text is trimmed, so "  A1 " is stored as "A1"; an unsupported control yields null.
      if (control is TextBox)
        return control.Text.Trim();
      if (control is FOGKeyValueCombobox)
        return ((FOGKeyValueCombobox) control).GetSelectedValue();
      return null;
    }

    #endregion

    #region Control change event handlers

    /// <summary>
    /// All four handlers funnel into ProcessOrdinaryValueChange; the event type only decides which
    /// control kinds can reach it.
    /// </summary>
    void ComboboxSelectedIndexChanged(object sender, EventArgs e)
    {
      ProcessOrdinaryValueChange((Control)sender);
    }

    void DateTimeValueChanged(object sender, EventArgs e)
    {
      ProcessOrdinaryValueChange((Control)sender);
    }

    void CheckBoxValueChanged(object sender, EventArgs e)
    {
      ProcessOrdinaryValueChange((Control)sender);
    }

    void TextBoxValueChanged(object sender, EventArgs e)
    {
      ProcessOrdinaryValueChange((Control)sender);
    }

    /// <summary>
    /// A changing event by row helper's type.
    /// </summary>
    /// <param name="senderControl">An control to send from the collection.</param>
    void ProcessOrdinaryValueChange(Control senderControl)
    {
      // Nothing is written without a row, or while m_loadingRow is set by the Row setter.
      if (CurrentRow != null && !m_loadingRow)
      {
        var currentRow = CurrentRow;
        ControlBinding controlBinding = new ControlBinding(senderControl.Name);
        if (m_fieldIndexByControlName.ContainsKey(controlBinding))
        {
          // The default value is computed first and replaced if the stored key equal to this
          // binding carries a deriver. The scan is needed because the lookup key itself has no
          // delegates.
          object value = GetControlValue(senderControl, null);
          foreach (ControlBinding key in m_fieldIndexByControlName.Keys)
          {
            if (key.Equals(controlBinding) && key is ControlBindingWithSetters && ((ControlBindingWithSetters)key).ControlValueDeriver != null)
              value = ((ControlBindingWithSetters)key).ControlValueDeriver(senderControl);
          }
          currentRow[m_fieldIndexByControlName[controlBinding]] = value;
        }
        // Dependents are processed even when the sender has no field of its own, as with a control
        // registered only through AddControlDependency.
        List<ControlBinding> dependentControls;
        if (m_dependentControlsByOther.TryGetValue(controlBinding, out dependentControls))
        {
          Control dependentControl;
          foreach (ControlBinding x in dependentControls)
          {
            // A dependent is written only if it has its own field binding. Its value is read with
            // the default getter and no part, without any deriver.
            if (m_fieldIndexByControlName.ContainsKey(x))
            {
              dependentControl = m_controlNameByControl.GetByStringSynonym(x.ControlName);
              currentRow[m_fieldIndexByControlName[x]] = GetControlValue(dependentControl, null);
            }
          }
        }
      }
    }

    #endregion

    // =================================

    public override void Dispose()
    {
      m_row = null;

      base.Dispose();
    }



    readonly IDictionary<ControlBinding, int> m_fieldIndexByControlName = new Dictionary<ControlBinding, int>();

    /// <summary>
    /// Keys are the controls whose changes trigger an update; values list the controls whose fields
    /// are refreshed then.
    /// </summary>
    readonly IDictionary<ControlBinding, List<ControlBinding>> m_dependentControlsByOther = new Dictionary<ControlBinding, List<ControlBinding>>();

    protected IFogRow m_row;

    bool m_loadingRow;
  }
}
