namespace FOG.Interfaces
{
    /// <summary>
    /// Manholes of a longitudinal profile, in path order.
    /// </summary>
    public interface IManholeArray : IConstructPrimitiveArray<IManholeObject>
    {
        /// <summary>
        /// True when an element was changed and the changes are not yet accepted or declined.
        /// </summary>
        bool ContainsChangedElements { get; }

        bool AcceptChanges();
        bool DeclineChanges();

        /// <summary>
        /// Ids of the changed elements.
        /// </summary>
        System.Collections.Generic.IList<string> GetChangedObjectIds();
    }
}
