/*
 * Binds a check box plus any number of date pickers to an item, passing the check box, the whole
 * picker array and the item to the caller's getter and setter delegates. Edits to any of the
 * controls flow to the item through the base binding's Validated handling. The default state
 * unchecks the box and sets every picker to today.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public class FogCheckableDateTimeControlBinding<T> : FogMultipleControlBinding<T>
        where T : class
    {
        private CheckBox Checkbox { get; set; }

        private DateTimePicker[] DateTimeControls { get; set; }

        /// <summary>
        /// The check box is added after the pickers, so a single picker gives two controls; with no
        /// pickers only the check box remains, and the base constructor throws.
        /// </summary>
        public FogCheckableDateTimeControlBinding(CheckBox checkbox, params DateTimePicker[] dateTimeControls)
            : base(dateTimeControls.Concat(new Control[1] {checkbox}).ToArray())
        {
            Checkbox = checkbox;
            DateTimeControls = dateTimeControls;
        }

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
            ControlGetter(Checkbox, DateTimeControls, Item);
        }

        protected override void TransferItemValuesToControl()
        {
            if (ControlSetter != null)
            {
                ControlSetter(Checkbox, DateTimeControls, Item);
            }
        }

        protected override void SetControlToDefault()
        {
            Checkbox.Checked = false;
            // Date part only: DateTime.Today has a zero time of day.
            foreach (var dateTimeControl in DateTimeControls)
            {
                dateTimeControl.Value = DateTime.Today;
            }
        }

        public Action<CheckBox, DateTimePicker[], T> ControlSetter { get; set; }

        public Action<CheckBox, DateTimePicker[], T> ControlGetter { get; set; }
    }
}
