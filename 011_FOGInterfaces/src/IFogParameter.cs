namespace FOG.Interfaces
{
    /// <summary>
    /// A named parameter row; its text form is its ID.
    /// </summary>
    public interface IFogParameter : IFogParameterBuffer, IRenamable
    {
        string ID { get; }

        void AssignId(string newId);
    }
}
