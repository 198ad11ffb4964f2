using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Класс свойства для вычисляемого поля внутренней таблицы
    /// </summary>
    public class CalculatedProperty : ObjectProperty
    {
        public CalculatedProperty(string name, FogObjectPropertyType dataType) : base(name, dataType)
        {
            // A calculated field has no stored or external source to read its value from.
            ValueSource = new NoValueSource();
        }
    }
}
