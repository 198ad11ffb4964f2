namespace FOG.Interfaces
{
    /// <summary>
    /// A named parameter row; its text form is its ID.
    /// </summary>
    public interface IFogParameter : IFogParameterBuffer
    {
        string ID { get; }

        void AssignId(string newId);
    }
}
