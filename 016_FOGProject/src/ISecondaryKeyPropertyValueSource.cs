namespace FOG.Project {

    /// <summary>
    /// Local field holding the key of the object whose property supplies the value.
    /// </summary>
    public interface ISecondaryKeyPropertyValueSource : IExternalPropertyValueSource, ILocalFieldValueSource {
    }
}
