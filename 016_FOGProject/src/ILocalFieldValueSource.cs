/*
 * A property value source that also exposes a field name.
 */
using FOG.Interfaces;

namespace FOG.Project {

    public interface ILocalFieldValueSource : IPropertyValueSource {

        string FieldName { get; }
    }
}
