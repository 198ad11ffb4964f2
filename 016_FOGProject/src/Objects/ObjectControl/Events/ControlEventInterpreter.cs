/*
 * Matches form controls to the interpreters that watch their change events. The generic base
 * accepts a control of type T or any subclass. The collection keeps interpreters in insertion
 * order plus a lookup by Name. For a control, it returns the first interpreter whose CanHandle
 * accepts it and caches that interpreter's name per runtime control type. Registration order
 * therefore sets precedence: an accept-all interpreter added before a specific one wins for every
 * control. The collection also switches IgnoreAllChangeEvents on or off for all interpreters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    abstract class ControlEventInterpreter<T> : ControlEventInterpreter
        where T : Control
    {
        public override bool CanHandle(Control control)
        {
            return (control is T);
        }
    }

    class ControlEventInterpreterCollection : IEnumerable<IControlEventInterpreter>
    {
        private readonly List<IControlEventInterpreter> m_controlInterpretors = new List<IControlEventInterpreter>();
        private readonly Dictionary<string, IControlEventInterpreter> m_controlInterpretorsByName = new Dictionary<string, IControlEventInterpreter>();

        public void Add(IControlEventInterpreter interpreter)
        {
            // The dictionary Add throws on a duplicate Name before the list is touched, so the
            // list and the lookup stay in step.
            m_controlInterpretorsByName.Add(interpreter.Name, interpreter);
            m_controlInterpretors.Add(interpreter);
        }

        public void AddRange(params IControlEventInterpreter[] interpreters)
        {
            foreach (var interpreter in interpreters)
                Add(interpreter);
        }

        /// <summary>
        /// Per collection, and emptied by Clear, so a cached name always belongs to this collection's
        /// own ordered scan.
        /// </summary>
        private readonly Dictionary<System.Type, string> CachedInterpretorNameByControlType = new Dictionary<System.Type, string>();

        public IControlEventInterpreter FirstOrDefaultInterpretorForControl(Control control)
        {
            if (control == null)
                throw new System.ArgumentNullException(nameof(control));

            var controlType = control.GetType();

            string outInterprotationName;
            // The cache is keyed on the exact runtime type, which fits because the CanHandle
            // overrides in this document depend only on type.
            if (CachedInterpretorNameByControlType.TryGetValue(controlType, out outInterprotationName))
                return m_controlInterpretorsByName[outInterprotationName];

            // A null result is not cached, so an interpreter added later can still match that
            // control type.
            var theInterpreter = m_controlInterpretors.FirstOrDefault(i => i.CanHandle(control));
            if (theInterpreter != null)
                CachedInterpretorNameByControlType[controlType] = theInterpreter.Name;

            return theInterpreter;
        }

        public IEnumerator<IControlEventInterpreter> GetEnumerator()
        {
            return m_controlInterpretors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            m_controlInterpretors.Clear();
            m_controlInterpretorsByName.Clear();
            // Clearing the cache with the interpreters stops it from returning a name that is no
            // longer in the lookup.
            CachedInterpretorNameByControlType.Clear();
        }

        public void SetIgnoreAllChangeEvents()
        {
            foreach (var interpreter in m_controlInterpretors)
                interpreter.IgnoreAllChangeEvents = true;
        }

        public void ListenToAllChangeEvents()
        {
            foreach (var interpreter in m_controlInterpretors)
                interpreter.IgnoreAllChangeEvents = false;
        }
    }
}
