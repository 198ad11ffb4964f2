using System;

namespace FOG.Project.Objects.ObjectControl.Events
{
    /// <summary>
    /// Subscribes the data controls of an object control to the change events of their kind and
    /// passes them on as ControlChanged and AdditionalEditorRequested, with the control as sender.
    /// </summary>
    public class PropertyControlEvents : IDisposable
    {
        private readonly ControlEventInterpreterCollection m_interpreters = new ControlEventInterpreterCollection();

        public PropertyControlEvents()
        {
            // The catch-all interpreter comes last, so the specific ones are found first.
            m_interpreters.AddRange(
                new TextBoxControlEventInterpreter(),
                new CheckBoxControlEventInterpreter(),
                new RadioButtonControlEventInterpreter(),
                new NumericUpDownControlEventInterpreter(),
                new FogDomainControlEventInterpreter(),
                new FogTableFieldControlInterpreter(),
                new DefaultControlEventInterpretor());

            foreach (var interpreter in m_interpreters)
            {
                interpreter.DataChanged += OnInterpreterDataChanged;
                interpreter.AdditionalEditorRequested += OnInterpreterAdditionalEditorRequested;
            }

            // Changes are ignored until the owner has filled its controls and calls
            // ListenToAllChangeEvents.
            m_interpreters.SetIgnoreAllChangeEvents();
        }

        public event EventHandler ControlChanged;

        public event EventHandler AdditionalEditorRequested;

        /// <summary>
        /// Controls no interpreter handles are left unsubscribed.
        /// </summary>
        public void SubscribeControl(FogDataControlStrategy controlStrategy)
        {
            if (controlStrategy == null || controlStrategy.Control == null)
                return;

            var interpreter = m_interpreters.FirstOrDefaultInterpretorForControl(controlStrategy.Control);
            if (interpreter != null)
                interpreter.SubscribeToChangeEvent(controlStrategy);
        }

        public void SetIgnoreAllChangeEvents()
        {
            m_interpreters.SetIgnoreAllChangeEvents();
        }

        public void ListenToAllChangeEvents()
        {
            m_interpreters.ListenToAllChangeEvents();
        }

        private void OnInterpreterDataChanged(object sender, EventArgs e)
        {
            var handler = ControlChanged;
            if (handler != null)
                handler(sender, e);
        }

        private void OnInterpreterAdditionalEditorRequested(object sender, EventArgs e)
        {
            var handler = AdditionalEditorRequested;
            if (handler != null)
                handler(sender, e);
        }

        public void Dispose()
        {
            foreach (var interpreter in m_interpreters)
                interpreter.Dispose();
            m_interpreters.Clear();
        }
    }
}
