/*
 * Reports a text box change once, on leaving the box, rather than on each keystroke. TextChanged
 * records the control's Name, and Leave reports a change only when that name was recorded,
 * removing it. Neither handler records or reports anything while IgnoreAllChangeEvents is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class TextBoxControlEventInterpreter : ControlEventInterpreter<TextBox>
    {
        /// <summary>
        /// Keyed by control Name, so two text boxes sharing a name share one pending entry.
        /// </summary>
        private readonly List<string> m_changedTextboxes = new List<string>();

        public override void SubscribeToChangeEvent(FogDataControlStrategy controlStrategy)
        {
            var control = controlStrategy.Control;
            control.TextChanged += OnTextChanged;
            control.Leave += OnLeave;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (IgnoreAllChangeEvents)
                return;

            var control = (Control)sender;
            if (!m_changedTextboxes.Contains(control.Name))
                m_changedTextboxes.Add(control.Name);
        }

        private void OnLeave(object sender, EventArgs e)
        {
            if (IgnoreAllChangeEvents)
                return;

            var control = sender as Control;
            // Remove returns false when nothing changed since the last report, so leaving an
            // unedited box returns early; a sender that is not a TextBox skips this check and
            // always reports.
            if ((control is TextBox) && !m_changedTextboxes.Remove(control.Name))
                return;

            OnDataChanged(control);
        }
    }
}
