namespace FOG.Interfaces
{
    /// <summary>
    /// A named parameter held in a plain object (not a row).
    /// </summary>
    public interface IPocoParameter : IPocoParameterBuffer
    {
        string ID { get; }

        void AssignId(string newId);
    }
}
