/*
 * Binds single WinForms and GIS controls to a data item of type T. Each class sets a DefaultValue
 * in its constructor and overrides SetControlToDefault to put that value, or a fixed reset, into
 * the control. Many classes also override SubscribeChangeEvent and UnsubscribeChangeEvent so that
 * the control's own change event (CheckedChanged, SelectedIndexChanged, ValueChanged,
 * SpatialReferenceChanged) calls the inherited OnControlValidated. Classes that do not override
 * these methods keep the base class's subscription.
 */
using System;
using System.Windows.Forms;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public class FogNumericControlBinding<T> : FogSingleControlBinding<FogNumericControl, T> where T : class
    {
        public FogNumericControlBinding(FogNumericControl control)
            : base(control) { }

        protected override void SetControlToDefault()
        {
            // No constructor here sets DefaultValue, so the control gets whatever value the base
            // class or the caller has placed there.
            Control.Value = this.DefaultValue;
        }
    }

    public class FogTextBoxBinding<T> : FogSingleControlBinding<TextBox, T> where T : class
    {
        public FogTextBoxBinding(TextBox control)
            : base(control)
        {
            this.DefaultValue = string.Empty;
        }

        protected override void SetControlToDefault()
        {
            // With `as string`, a DefaultValue that is not a string becomes a null Text.
            Control.Text = this.DefaultValue as string;
        }
    }


    public class FogTextBoxBindingWithValidation<T> : FogTextBoxBinding<T> where T : class
    {
        public FogTextBoxBindingWithValidation(TextBox control, Func<TextBox, T, bool> newValueValidation) : 
            base(control)
        {
            // The delegate is checked at construction because OnControlValidating calls it with no
            // null check.
            if (newValueValidation == null)
                throw new ArgumentNullException("newValueValidation");
            this.NewValueValidation = newValueValidation;
            this.DefaultValue = string.Empty;
        }

        private Func<TextBox, T, bool> NewValueValidation
        {
            get;
            set;
        }

        protected override void SetControlToDefault()
        {
            Control.Text =this.DefaultValue as string;
        }

        protected override void SubscribeChangeEvent()
        {
            base.SubscribeChangeEvent();
            // The base subscription runs first, and the Validating check is added on top of it.
            Control.Validating += new System.ComponentModel.CancelEventHandler(OnControlValidating);
        }

        protected override void UnsubscribeChangeEvent()
        {
            base.UnsubscribeChangeEvent();
            if (Control != null)
            {
                // Removing through a new delegate instance works because delegates compare equal
                // when they have the same target and the same method.
                Control.Validating -= new System.ComponentModel.CancelEventHandler(OnControlValidating);
            }
        }

        private void OnControlValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The validator receives the text box and the bound Item. If it returns false, Cancel
            // keeps focus in the control, and all the text is selected so the user can type over
            // it.
            var result = NewValueValidation(Control, Item);
            e.Cancel = !result ;
            if (e.Cancel)
                Control.SelectAll();
        }
    }

    public class FogFilePathControlBinding<T> : FogSingleControlBinding<FilePathControl, T> where T : class
    {
        public FogFilePathControlBinding(FilePathControl control)
            : base(control)
        {
            this.DefaultValue = string.Empty;
        }

        /// <summary>
        /// Casting to Control sets the Text property declared on System.Windows.Forms.Control, not
        /// any member of the same name that the derived control declares.
        /// </summary>
        protected override void SetControlToDefault()
        {
            ((System.Windows.Forms.Control)Control).Text = this.DefaultValue as string;
        }
    }

    public class EsriWorkspaceTextBoxBinding<T> : FogSingleControlBinding<EsriGeodatabaseTextBox, T> where T : class
    {
        public EsriWorkspaceTextBoxBinding(EsriGeodatabaseTextBox control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            // DefaultValue is ignored here, and every reset clears the workspace to null.
            Control.Workspace = null;
        }
    }

    public class FogFolderPathControlBinding<T> : FogSingleControlBinding<FolderPathControl, T> where T : class
    {
        public FogFolderPathControlBinding(FolderPathControl control)
            : base(control)
        {
            this.DefaultValue = string.Empty;
        }

        protected override void SetControlToDefault()
        {
            ((System.Windows.Forms.Control)Control).Text = this.DefaultValue as string;
        }
    }

    public class FogDateTimePickerBinding<T> : FogSingleControlBinding<DateTimePicker, T> where T : class
    {
        public FogDateTimePickerBinding(DateTimePicker control)
            : base(control)
        {
            // DateTime.Now is read once, when the binding is built, so each later reset restores
            // that moment and not the current time.
            this.DefaultValue = DateTime.Now;
        }

        protected override void SetControlToDefault()
        {
            // The unboxing cast throws if DefaultValue has been replaced by something that is not
            // a DateTime.
            Control.Value = (DateTime)DefaultValue;
        }
    }

    public class FogCheckBoxBinding<T> : FogSingleControlBinding<CheckBox, T> where T : class
    {
        public FogCheckBoxBinding(CheckBox control)
            : base(control)
        {
            this.DefaultValue = false;
        }

        protected override void SetControlToDefault()
        {
            // DefaultValue is converted with false passed as the second argument to ToBoolean.
            Control.Checked = FogValuesConverter.ToBoolean(DefaultValue, false);
        }

        protected override void SubscribeChangeEvent()
        {
            // This override does not call the base method, so CheckedChanged is the only event
            // wired to OnControlValidated.
            Control.CheckedChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.CheckedChanged -= OnControlValidated;
        }
    }

    public class FogDomainComboboxBinding<T> : FogSingleControlBinding<FOGDomainControl, T> where T : class
    {
        public FogDomainComboboxBinding(FOGDomainControl control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            Control.SelectedDomainValue = DefaultValue;
        }

        /// <summary>
        /// The control is cast to ComboBox to reach its SelectedIndexChanged event, and the base
        /// subscription is replaced.
        /// </summary>
        protected override void SubscribeChangeEvent()
        {
            ((ComboBox)Control).SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            ((ComboBox)Control).SelectedIndexChanged -= OnControlValidated;
        }
    }


    public class FogKeyValueComboboxBinding<T> : FogSingleControlBinding<FOGKeyValueCombobox, T> where T : class
    {
        public FogKeyValueComboboxBinding(FOGKeyValueCombobox control)
            : base(control)
        {
            this.DefaultValue = null;
            
        }

        protected override void SetControlToDefault()
        {
            Control.SelectItemByValue(DefaultValue);
        }

        protected override void SubscribeChangeEvent()
        {
            ((ComboBox)Control).SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            ((ComboBox)Control).SelectedIndexChanged -= OnControlValidated;
        }
    }

    public class FogTableFieldControlBinding<T> : FogSingleControlBinding<FOGTableFieldControl, T> where T : class
    {
        public FogTableFieldControlBinding(FOGTableFieldControl control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
           // A null default clears the selected ID. A DefaultValue that is not a string makes the
           // cast throw.
           Control.SelectedID = (string )DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
            ((ComboBox)Control).SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            ((ComboBox)Control).SelectedIndexChanged -= OnControlValidated;
        }
    }

    public class FogComboboxBinding<T> : FogSingleControlBinding<ComboBox, T> where T : class
    {
        public FogComboboxBinding(ComboBox control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            // DefaultValue is ignored: the reset selects the first entry. An empty list leaves the
            // selection unchanged.
            if (Control.Items.Count > 0)
                Control.SelectedIndex = 0;
        }

        protected override void SubscribeChangeEvent()
        {
            Control.SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.SelectedIndexChanged -= OnControlValidated;
        }
    }

    public class FogScrollerBinding<T> : FogSingleControlBinding<TrackBar, T> where T : class
    {
        public FogScrollerBinding(TrackBar control)
            : base(control)
        {
            this.DefaultValue = 0;
        }

        protected override void SetControlToDefault()
        {
            // The default of 0 must lie between the track bar's Minimum and Maximum, or setting
            // Value throws.
            Control.Value = (int)DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
            Control.ValueChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.ValueChanged -= OnControlValidated;
        }
    }

    public class FogSpatialReferenceControlBinding<T> : FogSingleControlBinding<FogSpatialReferenceControl, T> where T : class
    {
        public FogSpatialReferenceControlBinding(FogSpatialReferenceControl control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            // With the null default, the reset clears the spatial reference.
            Control.SpatialReference = (ESRI.ArcGIS.Geometry.ISpatialReference)DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
            Control.SpatialReferenceChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.SpatialReferenceChanged -= OnControlValidated;
        }
    }

    public class FogListViewBinding<T> : FogSingleControlBinding<ListView, T> where T : class
    {
        public FogListViewBinding(ListView control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            // DefaultValue is not used here. The reset deselects every item, one by one.
            for (int i = 0; i < Control.Items.Count; i++)
                Control.Items[i].Selected = false;
        }

        protected override void SubscribeChangeEvent()
        {
            Control.SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.SelectedIndexChanged -= OnControlValidated;
        }
    }

    public class FogListBoxBinding<T> : FogSingleControlBinding<ListBox, T> where T : class
    {
        public FogListBoxBinding(ListBox control)
            : base(control)
        {
            this.DefaultValue = null;
        }

        /// <summary>
        /// The override is empty, so a reset leaves the list box as it is.
        /// </summary>
        protected override void SetControlToDefault()
        {
        }

        /// <summary>
        /// Nothing is subscribed here and the base method is not called, so this binding wires no
        /// change event for the list box.
        /// </summary>
        protected override void SubscribeChangeEvent()
        {
        }

        protected override void UnsubscribeChangeEvent()
        {
        }
    }
}
