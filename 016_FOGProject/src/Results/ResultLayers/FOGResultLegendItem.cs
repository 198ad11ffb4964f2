namespace FOG.Project.Results.ResultLayers
{
    using FOG.Interfaces;

    /// <summary>
    ///     Represents legend item which contains
    ///     value, value label and colorspectrum for this value
    /// </summary>
    public class FOGResultLegendItem : IFogResultLegendItem
    {
        /// <summary>
        ///     Represents undefined size constant
        /// </summary>
        public const int UNDEFINED_SIZE = -1;
        
        /// <summary>
        ///     Initializes new instance of <see cref="FOGResultLegendItem" /> class
        ///     with default values.
        /// </summary>
        public FOGResultLegendItem()
        {
            this.Label = string.Empty;
            this.Value = null;
            this.Color = 0;
            // UNDEFINED_SIZE (-1) marks an item whose size was never set, so it can be told apart
            // from a real size.
            this.Size = UNDEFINED_SIZE;
        }

        /// <summary>
        ///     Initializes new instance of <see cref="FOGResultLegendItem" /> class
        ///     initialize legend item with value and and its value label.
        /// </summary>
        public FOGResultLegendItem(string label, object value, int color)
            : this()
        {
            this.Color = color;
            this.Value = value;
            this.Label = label;
        }

        /// <summary>
        ///     Initializes new instance of <see cref="FOGResultLegendItem" /> class
        ///     initialize legend item with value and and its value label.
        /// </summary>
        public FOGResultLegendItem(string label, object value)
            : this(label, value, 0)
        {
        }

        /// <summary>
        ///     Current item label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        ///     Legend item value for which the symbol would be drawed
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        ///     Gets color symbol for the specified value.
        /// </summary>
        public int Color { get; set; }

        /// <summary>
        /// Gets or sets item size
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        ///     Creates a clone of <see cref="FOGResultLegendItem" />
        /// </summary>
        /// <returns>Clone of current item</returns>
        public IFogResultLegendItem Clone()
        {
            // The clone is shallow: Value is shared by reference, and Size is copied explicitly
            // because the constructor resets it.
            return new FOGResultLegendItem(this.Label, this.Value, this.Color) {Size = this.Size};
        }
    }
}
