/*
 * Provides the shared part of the control event interpreters. Derived classes decide which
 * controls they handle and subscribe to those controls' events in SubscribeToChangeEvent. Those
 * handlers call OnDataChanged or OnAdditionalEditorRequested, which raise the matching event with
 * the control as sender unless IgnoreAllChangeEvents is set.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    /// <summary>
    /// Base of the interpreters: turns a control's own change events into DataChanged, with the
    /// control as sender, and drops them while IgnoreAllChangeEvents is set.
    /// </summary>
    abstract class ControlEventInterpreter : IControlEventInterpreter
    {
        public virtual string Name
        {
            // Defaults to the runtime type name, so each derived class gets its own name without
            // overriding this.
            get { return GetType().Name; }
        }

        public bool IgnoreAllChangeEvents { get; set; }

        public abstract bool CanHandle(Control control);

        public abstract void SubscribeToChangeEvent(FogDataControlStrategy controlStrategy);

        public event EventHandler DataChanged;

        public event EventHandler AdditionalEditorRequested;

        protected void OnDataChanged(Control control)
        {
            if (IgnoreAllChangeEvents)
                return;

            // Copied to a local so that a subscriber removed between the check and the call cannot
            // leave a null delegate to invoke.
            var handler = DataChanged;
            if (handler != null)
                handler(control, EventArgs.Empty);
        }

        protected void OnAdditionalEditorRequested(Control control)
        {
            if (IgnoreAllChangeEvents)
                return;

            var handler = AdditionalEditorRequested;
            if (handler != null)
                handler(control, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            // Clearing both events releases the subscribers; any later raise does nothing.
            DataChanged = null;
            AdditionalEditorRequested = null;
        }
    }
}
