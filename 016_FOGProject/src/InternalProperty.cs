/*
 * Property kept in a local table field; its value source is a LocalFieldValueSource given the
 * property's own name.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Класс свойства внутренней таблицы
    /// </summary>
    public class InternalProperty : ObjectProperty, IInternallyStoredProperty
    {
        public InternalProperty(string name, FogObjectPropertyType dataType) : base(name, dataType)
        {
           ValueSource = new LocalFieldValueSource(name);
        }
    }
}
