namespace FOG.Interfaces
{
    /// <summary>
    /// Value source of a property that is neither stored nor taken from elsewhere.
    /// </summary>
    public interface INoValueSource : IPropertyValueSource
    {
    }
}
