namespace FOG.Interfaces
{
    /// <summary>
    /// Where an object property takes its value from.
    /// </summary>
    public interface IPropertyValueSource
    {
    }
}
