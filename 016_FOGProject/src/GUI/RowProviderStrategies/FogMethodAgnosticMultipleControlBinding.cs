/*
 * Binding whose delegates receive only the item, so any controls they touch must be reached some
 * other way, for example by closure. The getter is required only when values are actually
 * transferred, not at Initialize.
 */
using System;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public class FogMethodAgnosticMultipleControlBinding<T> : FogMultipleControlBinding<T> where T : class
    {
        public FogMethodAgnosticMultipleControlBinding(params System.Windows.Forms.Control[] controls): base(controls)
        {}

        /// <summary>
        /// When called from OnItemPropertyChanged this throw reaches the caller; from a control
        /// event, UpdateItemByControl catches it and shows it instead.
        /// </summary>
        protected override void TransferControlValuesToItem()
        {
            if (ControlGetter == null)
            {
                throw new Exception("Control getter is not specified");
            }

            ControlGetter(Item);
        }

        protected override void TransferItemValuesToControl()
        {
            if (ControlSetter != null)
            {
                ControlSetter(Item);
            }
        }

        protected override void SetControlToDefault()
        {
            if (ControlSetterToDefault != null)
            {
                ControlSetterToDefault();
            }
        }

        public Action<T> ControlSetter { get; set; }

        public Action<T> ControlGetter { get; set; }

        public Action ControlSetterToDefault { get; set; }
    }
}
