/*
 * Binds a check box together with one companion control to an item through two caller-supplied
 * delegates, each given the check box, the control and the item. The base multiple-control binding
 * decides when they run: the getter after the user edits either control, and the setter and then
 * the getter when a new item arrives. The three concrete classes cover a text box, a numeric
 * control and a file path control. Their defaults clear the check box and blank the companion's
 * text.
 */
using FOG.Common;
using FOG.Common.Controls;

namespace FOG.Project.GUI.RowProviderStrategies
{
    using System;
    using System.Windows.Forms;

    public abstract class FogCheckableControlBinding<TItem, TControl> : FogMultipleControlBinding<TItem>
        where TItem : class where TControl : Control
    {
        /// <summary>
        /// Passing both controls to the base gives exactly two bound controls, which passes its
        /// one-control check.
        /// </summary>
        protected FogCheckableControlBinding(CheckBox checkbox, TControl control) : base(checkbox, control)
        {
            Checkbox = checkbox;
            Control = control;
        }

        protected CheckBox Checkbox { get; private set; }

        protected TControl Control    { get; private set; }

        /// <summary>
        /// Runs in Initialize before any subscription; it throws unless a getter exists and
        /// StaticDelegate.IsStatic accepts it.
        /// </summary>
        protected override void Validate()
        {
            if (ControlGetter == null)
            {
                throw new Exception("Control getter is not specified");
            }

            if (!StaticDelegate.IsStatic(ControlGetter))
            {
                throw new Exception("Get Method is supposed to be static");
            }

            if (ControlSetter != null && !StaticDelegate.IsStatic(ControlGetter))
            {
                throw new Exception("Set Method is supposed to be static");
            }
        }

        protected override void TransferControlValuesToItem()
        {
            ControlGetter(Checkbox, Control, Item);
        }

        /// <summary>
        /// The setter is optional; without it item values never reach the controls, although the
        /// getter still copies control values into the item.
        /// </summary>
        protected override void TransferItemValuesToControl()
        {
            if (ControlSetter != null)
            {
                ControlSetter(Checkbox, Control, Item);
            }
        }

        /// <summary>
        /// Used when the item becomes null. Subclasses call this first and then blank their own
        /// control.
        /// </summary>
        protected override void SetControlToDefault()
        {
            Checkbox.Checked = false;
        }

        public Action<CheckBox, TControl, TItem> ControlSetter {get; set;}
        
        public Action<CheckBox, TControl, TItem> ControlGetter {get; set;}
    }

    public class FogCheckableTextboxControlBinding<T> : FogCheckableControlBinding<T, TextBox> where T : class
    {
        public FogCheckableTextboxControlBinding(CheckBox checkbox, TextBox textbox)
            : base(checkbox, textbox)
        {
        }

        protected override void SetControlToDefault()
        {
            base.SetControlToDefault();
            Control.Text = string.Empty;
        }
    }

    public class FogCheckableNumericControlBinding<T> : FogCheckableControlBinding<T, FogNumericControl> where T : class
    {
        public FogCheckableNumericControlBinding(CheckBox checkbox, FogNumericControl textbox)
            : base(checkbox, textbox)
        {
        }

        protected override void SetControlToDefault()
        {
            base.SetControlToDefault();
            Control.Text = string.Empty;
        }
    }

    public class FogCheckableFilePathControlBinding<T> : FogCheckableControlBinding<T, FilePathControl> where T : class
    {
        public FogCheckableFilePathControlBinding(CheckBox checkbox, FilePathControl textbox)
            : base(checkbox, textbox)
        {
        }

        protected override void SetControlToDefault()
        {
            base.SetControlToDefault();
            Control.Text = string.Empty;
        }
    }
}
