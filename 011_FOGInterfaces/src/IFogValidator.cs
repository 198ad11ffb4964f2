namespace FOG.Interfaces
{
    /// <summary>
    /// One check of a validation definition.
    /// </summary>
    public interface IFogValidator : IFogLayerValidator
    {
    }
}
