/*
 * Holds the column layout for group editing of one element: which fields are shown, their titles,
 * widths, display order and the current sort. Initialize walks the element's fields, leaves out
 * those with a negative ESRI index, and registers each remaining field once under its ESRI index
 * and internal name. Each field gets its ESRI field alias as title and a default width of 100. The
 * display order is then filled from the registered names. Width and title lookups go by internal
 * name, while index lookups map ESRI column indexes back to names.
 */
namespace FOG.Project.Objects.GroupEditing
{
    using System.Collections.Generic;
    using FOG.Interfaces;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps the layout of the fields shown in group editing
    /// </summary>
    internal class FogElementGroupEditingPresentation : IFogElementGroupEditingPresentation
    {
        public FogElementGroupEditingPresentation()
        {
            FieldWidth = new Dictionary<string, int>();
            FieldTitles = new Dictionary<string, string>();
            FieldIndexesDictionary = new Dictionary<int, string>();
            FieldOrder = new List<string>();
            SortOrder = SortOrder.None;
        }

        public IList<string> FieldOrder { get; private set; }
        private IDictionary<int, string> FieldIndexesDictionary { get; set; }
        public IDictionary<string, string> FieldTitles { get; private set; }
        private IDictionary<string, int> FieldWidth { get; set; }

        public void Initialize(IFogElement element)
        {
            string name;
            foreach (IFogField field in element.Fields)
            {
                if (field.ESRIIndex >= 0)
                {
                    name = field.InternalName;
                    // A field is skipped when its index or its name is already registered, so with
                    // duplicates the first entry wins.
                    if(!FieldIndexesDictionary.ContainsKey(field.ESRIIndex)
                            && !FieldTitles.ContainsKey(name)
                            && !FieldWidth.ContainsKey(name))
                    {
                        FieldIndexesDictionary.Add(
                            field.ESRIIndex,
                            name);
                        FieldTitles.Add(
                            name,
                            element.Fields.FindESRIField(name).AliasName);
                        FieldWidth.Add(
                            name,
                            100);
                    }
                }
            }
            ((List<string>)FieldOrder).AddRange(FieldIndexesDictionary.Values);
        }

        public int GetFieldWidth(string name)
        {
            // Throws KeyNotFoundException for a name that Initialize did not register;
            // GetFieldTitle behaves the same way.
            return FieldWidth[name];
        }

        public void SetFieldWidth(string name, int value)
        {
            // Uses the indexer, so an unregistered name gets a new width entry rather than an
            // exception.
            FieldWidth[name] = value;
        }

        public string GetFieldTitle(string name)
        {
            return FieldTitles[name];
        }

        public string GetFieldNameByIndex(int index)
        {
            string field;
            // Returns null instead of throwing when the index is unknown.
            FieldIndexesDictionary.TryGetValue(index, out field);
            return field;
        }

        public IEnumerable<KeyValuePair<int, string>> FieldIndexes
        {
            get
            {
                return FieldIndexesDictionary;
            }
        }

        public IEnumerable<string> OrderedFieldNames
        {
            get
            {
                return FieldOrder;
            }
        }

        /// <summary>
        /// Gets sorting along field values
        /// </summary>
        public SortOrder SortOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Gets active named field
        /// </summary>
        public string SortedField
        {
            get;
            set;
        }
    }
}
