namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Class-helper for displaying value in 2-column values list
    /// </summary>
    public class DisplayedValue : FOG.Interfaces.IDisplayedValue
    {
        /// <summary>
        /// Creates new instance of the displayed value
        /// </summary>
        /// <param name="value">Usual value/id for small &lt;code>value&lt;/code> field</param>
        /// <param name="displayValue">Description for big &lt;code>value&lt;/code> field</param>
        public DisplayedValue(object value, string displayValue)
        {
            // Value is what is stored, and DisplayValue is the text shown next to it.
            Value = value;
            DisplayValue = displayValue;
        }

        /// <summary>
        /// Gets/sets internal value 
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Gets/sets external value of the object kind.
        /// For example, description or comments
        /// </summary>
        public string DisplayValue { get; private set; }
    }
}
