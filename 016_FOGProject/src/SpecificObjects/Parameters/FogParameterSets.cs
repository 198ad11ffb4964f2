/*
 * Keeps parameter sets in a list in insertion order and in two lookup tables, keyed by element
 * name and by exact runtime type. Subclasses fill it through Add and set Structure in Initialize.
 * Load, Save and Abort pass through to every set in insertion order, and Save then raises
 * ParametersModified once. GetElementIds serves ids from a loaded set, or else from the element's
 * table.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Manages individual parameter sets (implementations of <see cref="IFogParameterSet"/> interface.
    /// </summary>
    public abstract class FogParameterSets : IFogParameterSets
    {
        public abstract void Initialize(IFogStructure structure);

        protected FogParameterSets()
        {
            Sets = new List<IFogParameterSet>();
            SetsByElementName = new Dictionary<string, IFogParameterSet>();
            SetsByType = new Dictionary<Type, IFogParameterSet>();
        }

        private IList<IFogParameterSet> Sets { get; set; }

        private IDictionary<string, IFogParameterSet> SetsByElementName { get; set; }

        private IDictionary<Type, IFogParameterSet> SetsByType { get; set; }

        protected IFogStructure Structure { get; set; }

        /// <summary>
        /// Element name and type are both keys, so a second set with the same element name or the
        /// same class throws ArgumentException; the name entry is stored before the type is
        /// checked.
        /// </summary>
        protected void Add(IFogParameterSet parameterSet)
        {
            SetsByElementName.Add(parameterSet.ElementName, parameterSet);
            SetsByType.Add(parameterSet.GetType(), parameterSet);
            Sets.Add(parameterSet);
        }

        public IFogParameterSet this[string elementName]
        {
            get
            {
                IFogParameterSet parameterSet;
                // An unknown element name yields null instead of throwing.
                SetsByElementName.TryGetValue(elementName, out parameterSet);
                return parameterSet;
            }
        }

        /// <summary>
        /// Matches the exact runtime type only; a base class or interface type finds nothing and
        /// returns null.
        /// </summary>
        public IFogParameterSet this[Type parameterSetType]
        {
            get
            {
                IFogParameterSet parameterSet;
                SetsByType.TryGetValue(parameterSetType, out parameterSet);
                return parameterSet;
            }
        }

        public void Load()
        {
            foreach (IFogParameterSet set in this)
            {
                set.Load();
            }
        }

        /// <summary>
        /// If any set throws while saving, the exception propagates and ParametersModified is not
        /// raised.
        /// </summary>
        public void Save()
        {
            DoSave();

            OnParametersModified();
        }

        private void DoSave()
        {
            foreach (IFogParameterSet set in this)
            {
                set.Save();
            }
        }

        public event EventHandler ParametersModified;

        private void OnParametersModified()
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot lead to invoking null.
            EventHandler handler = ParametersModified;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Abort()
        {
            foreach (var set in this)
            {
                set.Abort();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<IFogParameterSet> GetEnumerator()
        {
            // Sets come back in Add order, which is also the order the dialog lists them in its
            // tree.
            return Sets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the element ids.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        public IEnumerable<string> GetElementIds(string elementName)
        {
            var current = this[elementName];
            if (current != null)
            {
                // the respective parameter set has already been loaded, take from there
                return current.Ids;
            }
            // When no set manages this element, the ID field values are read straight from the
            // element's ESRI table in Structure.
            var currentDbSet = Structure[elementName];
            return currentDbSet.ESRITable.GetValuesFromTable<string>(null,
                currentDbSet.Fields.IDField.ESRIIndex, true);
        }
    }
}
