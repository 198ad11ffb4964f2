/*
 * Binds radio buttons to an item. FogRadioPairBinding passes a yes and a no button to caller
 * delegates. FogEnumerationRadioButtonsBinding maps each button to an enumeration value and reads
 * and writes that value through an extractor and a setter. Both listen to CheckedChanged rather
 * than Validated, so the item updates as soon as a button changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public class FogRadioPairBinding<T> : FogMultipleControlBinding<T> where T : class
    {
        public FogRadioPairBinding(RadioButton yesButton, RadioButton noButton) : base(yesButton, noButton)
        {
            YesButton = yesButton;
            NoButton = noButton;
        }

        protected RadioButton YesButton { get; private set; }

        protected RadioButton NoButton { get; private set; }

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
            ControlGetter(YesButton, NoButton, Item);
        }

        protected override void TransferItemValuesToControl()
        {
            if (ControlSetter != null)
            {
                ControlSetter(YesButton, NoButton, Item);
            }
        }

        /// <summary>
        /// A null item leaves the yes button selected.
        /// </summary>
        protected override void SetControlToDefault()
        {
            YesButton.Checked = true;
            NoButton.Checked = false;
        }

        public Action<RadioButton, RadioButton, T> ControlSetter {get; set;}
        
        public Action<RadioButton, RadioButton, T> ControlGetter {get; set;}

        /// <summary>
        /// The handler runs for every CheckedChanged, including on the button being unchecked, so
        /// the getter can run more than once for one click.
        /// </summary>
        protected override void SubscribeChangeEvent()
        {
            YesButton.CheckedChanged += OnControlValidated;
            NoButton.CheckedChanged += OnControlValidated;
        }
        
        protected override void UnsubscribeChangeEvent()
        {
            YesButton.CheckedChanged -= OnControlValidated;
            NoButton.CheckedChanged -= OnControlValidated;
        }
    }

    public class FogEnumerationRadioButtonsBinding<T, TEnum> : FogMultipleControlBinding<T> where T : class
    {
        /// <summary>
        /// At least two bindings are needed: one is refused by the base constructor and none by the
        /// check below. ToDictionary throws if two bindings share a value.
        /// </summary>
        public FogEnumerationRadioButtonsBinding(params RadioButtonBindingToValue[] valueBindings)
            : base(valueBindings.Select(b => b.Button).ToArray())
        {
            if (valueBindings.Length == 0)
            {
                throw new ArgumentOutOfRangeException("valueBindings");
            }

            ValueBindings = valueBindings;
            ValueBindingsByValue = ValueBindings.ToDictionary(b => b.Value, b => b);
        }

        protected RadioButtonBindingToValue[] ValueBindings { get; private set; }

        protected System.Collections.Generic.Dictionary<TEnum, RadioButtonBindingToValue> ValueBindingsByValue { get; private set; }

        /// <summary>
        /// The extractor is required and must pass StaticDelegate.IsStatic; the setter is optional
        /// but must pass it when present.
        /// </summary>
        protected override void Validate()
        {
            if (ValueExtracter == null)
            {
                throw new Exception("Control getter is not specified");
            }

            if (!StaticDelegate.IsStatic(ValueExtracter))
            {
                throw new Exception("Get Method is supposed to be static");
            }

            if (ValueSetter != null && !StaticDelegate.IsStatic(ValueSetter))
            {
                throw new Exception("Set Method is supposed to be static");
            }
        }

        /// <summary>
        /// The first checked button wins. With none checked, the first binding's value is written,
        /// so the item never receives a value outside the list.
        /// </summary>
        protected override void TransferControlValuesToItem()
        {
            var checkedValueBinding = ValueBindings.FirstOrDefault(b => b.Button.Checked);
            
            if (checkedValueBinding == null)
            {
                checkedValueBinding = ValueBindings[0];
            }

            if (ValueSetter != null)
            {
                ValueSetter(Item, checkedValueBinding.Value);
            }
        }

        /// <summary>
        /// The button whose value matches is checked; an unknown value falls back to the first
        /// button. For example, with A for Low and B for High, High checks B and Medium checks A.
        /// </summary>
        protected override void TransferItemValuesToControl()
        {
            if (ValueExtracter != null)
            {
                var value = ValueExtracter(Item);
                
                RadioButtonBindingToValue radioButtonBindingToValue;
                if (ValueBindingsByValue.TryGetValue(value, out radioButtonBindingToValue))
                {
                    radioButtonBindingToValue.Button.Checked = true;
                }
                else
                {
                    ValueBindings[0].Button.Checked = true;
                }
            }
        }

        /// <summary>
        /// The first binding is the default; all the others are unchecked explicitly.
        /// </summary>
        protected override void SetControlToDefault()
        {
            ValueBindings[0].Button.Checked = true;

            for (int i = 1; i < ValueBindings.Length; i++)
            {
                ValueBindings[i].Button.Checked = false;
            }
        }

        public Func<T, TEnum> ValueExtracter { get; set; }
        
        public Action<T, TEnum> ValueSetter { get; set; }

        /// <summary>
        /// Pairs one button with the value it stands for. The parameterless constructor allows
        /// object-initializer use.
        /// </summary>
        public class RadioButtonBindingToValue
        {
            public RadioButtonBindingToValue()
            {
            }

            public RadioButtonBindingToValue(RadioButton button, TEnum value)
            {
                Button = button;
                Value = value;
            }

            public RadioButton Button { get; set; }

            public TEnum Value { get; set; }
        }

        protected override void SubscribeChangeEvent()
        {
            foreach (var binding in ValueBindings)
            {
                binding.Button.CheckedChanged += OnControlValidated;
            }
        }

        protected override void UnsubscribeChangeEvent()
        {
            foreach (var binding in ValueBindings)
            {
                binding.Button.CheckedChanged -= OnControlValidated;
            }
        }
    }
}
