/*
 * Binds a track bar and its two percentage controls to an item, with a PercentScrollerMediator
 * keeping the three in step. The getter reads only the track bar, and the setter receives the
 * mediator so that it can set the value through SetToValue. A change to a numeric control reaches
 * the item by way of the track bar: the mediator moves the track bar, whose ValueChanged event
 * runs this binding's handler.
 */
using System;
using FOG.Common;

namespace FOG.Project.GUI.RowProviderStrategies
{
    using System.Windows.Forms;

    public class FogPercentScrollerControlBinding<T> : FogMultipleControlBinding<T> 
        where T : class
    {
        public FogPercentScrollerControlBinding(TrackBar scroller, FogNumericControl fromPercentControl, FogNumericControl toPercentControl)
            : base(scroller, fromPercentControl, toPercentControl)
        {
            Scroller = scroller;
            FromPercentControl = fromPercentControl;
            ToPercentControl = toPercentControl;

            // The mediator needs these controls assigned now, because SubscribeChangeEvent calls
            // its Initialize.
            Mediator = new PercentScrollerMediator
                           {
                               TrackBar = scroller,
                               FromPercentControl = fromPercentControl,
                               ToPercentControl = toPercentControl
                           };
        }

        private FogNumericControl FromPercentControl { get; set; }

        private FogNumericControl ToPercentControl { get; set; }

        private TrackBar Scroller { get; set; }

        private PercentScrollerMediator Mediator { get; set; }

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
            ControlGetter(Scroller, Item);
        }

        protected override void TransferItemValuesToControl()
        {
            if (ControlSetter != null)
            {
                ControlSetter(Mediator, Item);
            }
        }

        /// <summary>
        /// SetToValue(50) gives a track bar at 50 and both numeric controls at 50.
        /// </summary>
        protected override void SetControlToDefault()
        {
            Mediator.SetToValue(50);
        }

        public Action<PercentScrollerMediator, T> ControlSetter { get; set; }

        public Action<TrackBar, T> ControlGetter { get; set; }

        /// <summary>
        /// The binding's handler is added before the mediator's own, so on a user drag the item
        /// reads the track bar first and the numeric controls are synced afterwards.
        /// </summary>
        protected override void SubscribeChangeEvent()
        {
            Scroller.ValueChanged += OnControlValidated;
            Mediator.Initialize();
        }

        protected override void UnsubscribeChangeEvent()
        {
            Scroller.ValueChanged -= OnControlValidated;
            // Disposing the mediator unhooks its handlers and drops its control references.
            Mediator.Dispose();
        }
    }
}
