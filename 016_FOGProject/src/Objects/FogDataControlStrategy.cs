/*
 * Binds one typed data property to a Windows Forms control. Initialize prepares the control from
 * the project structure by binding a lookup table, assigning a domain, or capping text length.
 * GetValue and SetValue then move values between the property and the control, choosing the
 * conversion from DataType and the control's concrete type. ResetControl repeats the domain or
 * lookup binding using this strategy's Name as the field name. TargetElementName must be set
 * before Initialize or ResetControl is called, because both use it to pick the element whose
 * fields are read.
 */
namespace FOG.Project.Objects
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Objects;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;

    public class FogDataControlStrategy : FogNamedControlStrategy
    {
        /// <summary>
        /// Only DataType and Control are set here; TargetElementName is left unset and must be
        /// assigned before Initialize, which throws without it.
        /// </summary>
        public FogDataControlStrategy(string name,
            FogObjectPropertyType dataType, Control control)
            : base(name)
        {
            DataType = dataType;
            Control = control;
        }

        public FogObjectPropertyType DataType { get; set; }

        public Control Control { get; set; }

        public string TargetElementName { get; set; }

        public FogControlLookupSource Lookup { get; set; }

        public void Initialize(IObjectProperty property, IFogStructure structure)
        {
            if (string.IsNullOrEmpty(TargetElementName))
            {
                throw new Exception("TargetElementName is not specified");
            }

            // The target element is needed later by the local-field domain branch and by the
            // MaxLength step.
            IFogElement element = structure[TargetElementName];

            // A lookup table reference takes precedence: when one is present, the domain branch is
            // skipped even if the property's DataType is Domain.
            if (property.LookupTable != null)
            {
                ILookupTableReference lookupTable = property.LookupTable;
                IFogElement lookupElement = structure[lookupTable.TableName];
                // If the lookup table has no element in the structure, the control is left without
                // a binding and no error is raised.
                if (lookupElement != null)
                {
                    // The lookup field supplies the values the control shows, and the id field
                    // supplies the key each value stands for.
                    SetLookupBindingToControl(lookupElement, lookupTable.LookupFieldName, lookupTable.IdFieldName);
                }
            }
            else if (property.DataType == FogObjectPropertyType.Domain)
            {
                // An external source takes its domain from a field of another element: the link's
                // GroupName selects the element and its PropertyName selects the field, so the
                // source must also implement IExternalPropertyLink for the casts to succeed.
                if (property.ValueSource is IExternalPropertyValueSource)
                {
                    var externalSource = (IExternalPropertyValueSource)property.ValueSource;
                    IFogElement sourceElement = structure[((IExternalPropertyLink)externalSource).GroupName];
                    SetDomainToControl(sourceElement.Fields.FindESRIField(((IExternalPropertyLink)externalSource).PropertyName).Domain);
                }
                else if (property.ValueSource is ILocalFieldValueSource)
                {
                    // A local source takes its domain from the named field of the target element
                    // itself.
                    var localSource = (ILocalFieldValueSource)property.ValueSource;
                    SetDomainToControl(element.Fields.FindESRIField(localSource.FieldName).Domain);
                }
            }

            // This step runs after and apart from the branches above, and it tests the property's
            // DataType rather than this strategy's DataType.
            if (property.DataType == FogObjectPropertyType.String
                && Control is TextBox
                && property.ValueSource is ILocalFieldValueSource)
            {
                // The text box length is capped at the field's length. For example, a field of
                // length 50 gives MaxLength 50, so typed text cannot exceed the column width.
                var localSource = (ILocalFieldValueSource)property.ValueSource;
                ((TextBox)Control).MaxLength = element.Fields.FindESRIField(localSource.FieldName).Length;
            }
        }

        /// <summary>
        /// Dispatches first on DataType and then on the control's type, and returns null for any
        /// pair not handled below.
        /// </summary>
        public object GetValue()
        {
            Control control = Control;

            switch (DataType)
            {
                case FogObjectPropertyType.Boolean:
                    if (control is CheckBox)
                    {
                        return ((CheckBox)control).Checked;
                    }
                    if (control is RadioButton)
                    {
                        return ((RadioButton)control).Checked;
                    }
                    break;

                case FogObjectPropertyType.SmallInteger:
                case FogObjectPropertyType.Integer:
                case FogObjectPropertyType.Single:
                case FogObjectPropertyType.Double:
                    // A FogNumericControl's Value is returned as it is. A NumericUpDown's decimal
                    // is converted to the CLR type that matches DataType.
                    if (control is FogNumericControl)
                    {
                        return ((FogNumericControl)control).Value;
                    }
                    if (control is NumericUpDown)
                    {
                        // The integer conversions round to the nearest value with ties to even, so
                        // 3.7 gives 4 and 2.5 gives 2. A value outside the Int16 or Int32 range
                        // throws OverflowException.
                        decimal number = ((NumericUpDown)control).Value;
                        switch (DataType)
                        {
                            case FogObjectPropertyType.SmallInteger:
                                return Convert.ToInt16(number);
                            case FogObjectPropertyType.Integer:
                                return Convert.ToInt32(number);
                            case FogObjectPropertyType.Single:
                                return Convert.ToSingle(number);
                            case FogObjectPropertyType.Double:
                                return Convert.ToDouble(number);
                        }
                    }
                    break;

                case FogObjectPropertyType.String:
                    if (control is TextBox)
                    {
                        return control.Text;
                    }
                    // For String, the table-field control's selection is returned only when it is
                    // a string; any other value type yields null through the as cast.
                    if (control is FOGTableFieldControl)
                    {
                        return ((FOGTableFieldControl)control).SelectedValue as string;
                    }
                    break;

                case FogObjectPropertyType.Date:
                    if (control is DateTimePicker)
                    {
                        return ((DateTimePicker)control).Value;
                    }
                    break;

                case FogObjectPropertyType.Domain:
                    if (control is FOGDomainControl)
                    {
                        return ((FOGDomainControl)control).SelectedDomainValue;
                    }
                    break;

                // For Lookup, the selection is returned uncast, unlike the String case.
                case FogObjectPropertyType.Lookup:
                    if (control is FOGTableFieldControl)
                    {
                        return ((FOGTableFieldControl)control).SelectedValue;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// The reverse of GetValue. sourceObject matters only in the Boolean case, where it decides
        /// between two-state and numeric handling.
        /// </summary>
        public void SetValue(object value, IFogObject sourceObject)
        {
            Control control = Control;
            bool isNull = CommonUtils.IsNull(value);

            switch (DataType)
            {
                case FogObjectPropertyType.Boolean:
                    if (control is CheckBox)
                    {
                        var checkBox = (CheckBox)control;
                        // When there is a source object, a null value unchecks the box and any
                        // other value goes through Convert.ToBoolean.
                        if (sourceObject != null)
                        {
                            checkBox.Checked = !isNull && Convert.ToBoolean(value);
                        }
                        else if (value != null)
                        {
                            checkBox.CheckState = Convert.ToInt16(value) == 0
                                ? CheckState.Unchecked
                                : CheckState.Checked;
                        }
                        else
                        {
                            checkBox.CheckState = CheckState.Indeterminate;
                        }
                    }
                    else if (control is RadioButton)
                    {
                        var radioButton = (RadioButton)control;
                        if (sourceObject != null)
                        {
                            radioButton.Checked = !isNull && Convert.ToBoolean(value);
                        }
                        else
                        {
                            // Convert.ToInt16 returns 0 for null, so a null value unchecks the
                            // radio button in this branch.
                            radioButton.Checked = Convert.ToInt16(value) != 0;
                        }
                    }
                    break;

                case FogObjectPropertyType.SmallInteger:
                case FogObjectPropertyType.Integer:
                case FogObjectPropertyType.Single:
                case FogObjectPropertyType.Double:
                    // A FogNumericControl receives the raw value. A NumericUpDown receives
                    // Convert.ToDecimal(value), which is 0 for null and throws
                    // ArgumentOutOfRangeException if the result falls outside its Minimum..Maximum
                    // range.
                    if (control is FogNumericControl)
                    {
                        ((FogNumericControl)control).Value = value;
                    }
                    else if (control is NumericUpDown)
                    {
                        ((NumericUpDown)control).Value = Convert.ToDecimal(value);
                    }
                    break;

                case FogObjectPropertyType.String:
                    if (control is TextBox)
                    {
                        // A null value is shown as an empty string, so a later GetValue returns an
                        // empty string rather than null.
                        control.Text = isNull ? string.Empty : Convert.ToString(value);
                    }
                    // This is a separate if rather than else-if, so both type checks are
                    // evaluated.
                    if (control is FOGTableFieldControl)
                    {
                        ((FOGTableFieldControl)control).SelectedValue = value;
                    }
                    break;

                case FogObjectPropertyType.Date:
                    // A null value shows today's date, so a later GetValue returns today rather
                    // than null.
                    if (control is DateTimePicker)
                    {
                        ((DateTimePicker)control).Value = isNull ? DateTime.Today : Convert.ToDateTime(value);
                    }
                    break;

                case FogObjectPropertyType.Domain:
                    if (control is FOGDomainControl)
                    {
                        ((FOGDomainControl)control).SelectedDomainValue = value;
                    }
                    break;

                case FogObjectPropertyType.Lookup:
                    if (control is FOGTableFieldControl)
                    {
                        ((FOGTableFieldControl)control).SelectedValue = value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Does nothing unless the control is a FOGDomainControl.
        /// </summary>
        public void SetDomainToControl(IDomain domain)
        {
            var domainControl = Control as FOGDomainControl;
            if (domainControl != null)
            {
                domainControl.Domain = domain;
            }
        }

        /// <summary>
        /// Does nothing unless the control is a FOGTableFieldControl. The value and id column
        /// indexes are resolved by field name on the given element before its table is assigned.
        /// </summary>
        public void SetLookupBindingToControl(IFogDataLayerSet tableElement, string lookupFieldName, string idFieldName)
        {
            var tableFieldControl = Control as FOGTableFieldControl;
            if (tableFieldControl != null)
            {
                tableFieldControl.ValueFieldIndex = tableElement.Fields.FindESRIIndex(lookupFieldName);
                tableFieldControl.IDFieldIndex = tableElement.Fields.FindESRIIndex(idFieldName);
                tableFieldControl.Table = tableElement.ESRITable;
            }
        }

        /// <summary>
        /// Unlike Initialize, this method takes the field name from the strategy's Name and not
        /// from a property's value source.
        /// </summary>
        public void ResetControl(IFogStructure structure)
        {
            IFogElement element = structure[TargetElementName];

            if (DataType == FogObjectPropertyType.Domain)
            {
                // Any failure while finding the field or assigning the domain is swallowed, and
                // the control keeps whatever domain it had before.
                try
                {
                    IField field = element.Fields.FindESRIField(Name);
                    if (field != null)
                    {
                        SetDomainToControl(field.Domain);
                    }
                }
                catch
                {
                }
            }
            else if (DataType == FogObjectPropertyType.Lookup)
            {
                try
                {
                    // A Lookup field is resolved through its Origin relationship. The origin
                    // element supplies the table, the origin field's InternalName gives the value
                    // column, and the origin element's FaceIDFieldName gives the id column.
                    IFogField field = element.Fields[Name];
                    if (field == null)
                    {
                        return;
                    }

                    IFogRelationship origin = field.Origin;
                    if (origin != null)
                    {
                        SetLookupBindingToControl(origin.OriginElement,
                            origin.OriginField.InternalName,
                            origin.OriginElement.Fields.FaceIDFieldName);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
