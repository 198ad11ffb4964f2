using FOG.Interfaces;

namespace FOG.Project {

    /// <summary>
    /// Value taken from the named property of another object group.
    /// </summary>
    public interface IExternalPropertyValueSource : IPropertyValueSource, IExternalPropertyLink {
    }
}
