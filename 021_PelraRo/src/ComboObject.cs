namespace PelraRo
{
    /// <summary>
    /// Combo entry pairing an object with the text shown for it.
    /// </summary>
    class ComboObject
    {
        public ComboObject(object value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }

        public object Value { get; }

        public string DisplayName { get; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
