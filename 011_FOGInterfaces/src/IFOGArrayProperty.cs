/*
 * Defines a keyed collection of array properties. Each array property holds its own nested array,
 * complex and simple property collections, so the settings form a tree.
 */
using System.Collections.Generic;
using System.Collections;

namespace FOG.Interfaces
{
    /// <summary>
    /// Дополнительные настройки объектов. Для массива полей
    /// </summary>
    public interface IFOGArrayProperties
    {
        int Count { get; }
        bool Contains(string Name);
        void Clear();
        bool AddProperty(IFOGArrayProperty prop);
        bool RemoveProperty(string propName);
        IFOGArrayProperty GetProperty(int index);
        /// <summary>
        /// Lookup by name returns a sequence, so several array properties may share one name.
        /// </summary>
        IEnumerable<IFOGArrayProperty> GetPropertyByName(string name);
    }

    public interface IFOGArrayProperty
    {
        string Name { get; set; }
        string Caption { get; set; }
        IFOGArrayProperties ArrayProperties { get; }
        IFOGComplexProperties ComplexProperties { get; }
        IFOGSimpleProperties SimpleProperties { get; }
    }
}
