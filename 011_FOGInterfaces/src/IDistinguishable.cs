namespace FOG.Interfaces
{
    /// <summary>
    /// Ensures that an object has an Id owned by a type that implements this interface.
    /// </summary>
    public interface IDistinguishable
    {
        /// <summary>
        /// The identifier used to tell objects apart.
        /// </summary>
        string ID { get; }
    }
}
