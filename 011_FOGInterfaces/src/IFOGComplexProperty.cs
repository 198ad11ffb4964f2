/*
 * Defines a keyed collection of complex properties. Each complex property holds nested complex,
 * array and simple property collections, mirroring the array-property tree.
 */
namespace FOG.Interfaces
{
    /// <summary>
    /// Дополнительная настройка объектов. Содержит составное поле
    /// </summary>
    public interface IFOGComplexProperties
    {
        int Count { get; }
        bool Contains(string name);
        void Clear();
        bool AddProperty(IFOGComplexProperty prop);
        bool RemoveProperty(string propName);
        IFOGComplexProperty GetProperty(int index);
        /// <summary>
        /// Name lookup returns a single property, whereas the array-property lookup returns a
        /// sequence.
        /// </summary>
        IFOGComplexProperty GetPropertyByName(string name);
    }

    public interface IFOGComplexProperty
    {
        string Name { get; set; }
        string Caption { get; set; }
        IFOGComplexProperties ComplexProperties { get; }
        IFOGArrayProperties ArrayProperties { get; }
        IFOGSimpleProperties SimpleProperties { get; }
    }
}
