/*
 * Defines a keyed collection of string name-value properties, the leaves of the property tree,
 * with lookup by name or by index.
 */
namespace FOG.Interfaces
{
	/// <summary>
	/// Дополнительные настройки объектов. Базовые поля
	/// </summary>
	public interface IFOGSimpleProperties
	{

		string GetValueByName(string name);
		bool Contains(string name);
		int Count { get; }
		void Clear();
		bool RemoveProperty(string propName);
		bool AddProperty(IFOGSimpleProperty property);
		IFOGSimpleProperty GetPropertyByName(string propName);

		/// <summary>
		/// These index accessors return a property's name and value separately.
		/// </summary>
		string get_PropertyName(int index);
		string get_PropertyValue(int index);
	}

	/// <summary>
	/// Дополнительные настройки объектов. Базовое поле
	/// </summary>
  public interface IFOGSimpleProperty
  {
    string Name { get; set; }
    string Value { get; set; }
    #region - Dynamic Validation Description -

    /// <summary>
    /// Besides the string Value, each property exposes typed bool and int views.
    /// </summary>
    bool ValueBool { get; set; }
    int ValueInt { get; set; }
    #endregion
  }
}
