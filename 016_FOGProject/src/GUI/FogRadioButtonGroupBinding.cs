/*
 * Binds a group of radio buttons to one value of an item of type T by pairing each button with an
 * EnumT code. The constructor pairs buttons and codes by position. Any CheckedChanged event runs
 * OnControlValidated, and TransferControlValuesToItem then passes the single checked button's code
 * to ControlGetter, which writes it into the item. In the other direction, ItemExtractor reads the
 * code from the item and checks the matching button. Validate requires ControlGetter and accepts
 * ItemExtractor only when it is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Project.GUI.RowProviderStrategies;

namespace FOG.Project.GUI
{
    /// <summary>
    /// Executes 2-way data binding of a set of radio buttons to an object
    /// </summary>
    public class FogRadioButtonGroupBinding<T, EnumT> : FogMultipleControlBinding<T>
        where T : class
    {
        public FogRadioButtonGroupBinding(System.Windows.Forms.RadioButton[] controls, EnumT[] enumCodes)
            : base(controls.Cast<Control>().ToArray())
        {
            ControlsByEnum = new Dictionary<EnumT, RadioButton>();

            // The dictionary is created before this check, so it exists even when the constructor
            // throws.
            if (controls.Length != enumCodes.Length)
            {
                throw new ArgumentException("controls and enumCodes must have the same length");
            }

            // bind every control with its code
            for (int i = 0; i < controls.Length; i++)
            {
                this.BindButtonWithCode(controls[i], enumCodes[i]);
            }
        }

        private void BindButtonWithCode(RadioButton radioButton, EnumT value)
        {
            // Add throws on a repeated code, so every code must be distinct.
            ControlsByEnum.Add(value, radioButton);
        }

        public Func<T, EnumT> ItemExtractor { get; set; }
        
        public Action<EnumT, T> ControlGetter { get; set; }

        public IDictionary<EnumT, RadioButton> ControlsByEnum { get; private set; }

        public EnumT DefaultValue { get; set; }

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

            if (ItemExtractor != null && !StaticDelegate.IsStatic(ItemExtractor))
            {
                throw new Exception("Set Method is supposed to be static");
            }
        }

        protected override void SubscribeChangeEvent()
        {
            foreach (RadioButton control in this.Controls)
            {
                // CheckedChanged fires on both checking and unchecking, so one switch from A to B
                // raises it on both buttons.
                control.CheckedChanged += OnControlValidated;
            }
        }

        protected override void UnsubscribeChangeEvent()
        {
            if (this.Controls == null)
            {
                return;
            }
            foreach (RadioButton control in this.Controls)
            {
                control.CheckedChanged -= OnControlValidated;
            }
        }

        protected override void TransferControlValuesToItem()
        {
            var checkedRadios = ControlsByEnum
                .Where(controlPair => controlPair.Value.Checked)
                .Select(controlPair => controlPair.Key)
                .ToList();

            // Acts only when exactly one button is checked. A moment with none checked, or with
            // two, leaves the item unchanged.
            if(checkedRadios.Any() && checkedRadios.Count() <= 1)
            {
                ControlGetter.Invoke(checkedRadios.First(), this.Item);
            }
        }

        protected override void TransferItemValuesToControl()
        {
            EnumT code = this.ItemExtractor.Invoke(this.Item);

            // Setting Checked only when it is false avoids raising another CheckedChanged cycle.
            if (!this.ControlsByEnum[code].Checked)
            {
                this.ControlsByEnum[code].Checked = true;
            }
        }

        protected override void SetControlToDefault()
        {
            if(this.ControlsByEnum.Count == 0)
            {
                return;
            }
            // DefaultValue must be one of the bound codes, or the indexer throws
            // KeyNotFoundException.
            this.ControlsByEnum[this.DefaultValue].Checked = true;
        }
        
        public override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // The map is cleared only on explicit disposal, but the references below are
                // dropped in both cases.
                this.ControlsByEnum.Clear();
            }
            this.ControlsByEnum = null;
            this.ItemExtractor = null;
            this.ControlGetter = null;
            base.Dispose(disposing);
        }
        
    }

}
