namespace FOG.Interfaces
{
    /// <summary>
    /// Object whose fields are read and written by property name.
    /// </summary>
    public interface IFOGDynamicObject
    {
        /// <summary>
        /// Returns the value as it is held, without the lookups that GetValue applies.
        /// </summary>
        object GetStoredValue(string propertyName);

        /// <summary>
        /// Fetches the specified value as is. Does not expand subtype unless they are lookups.
        /// </summary>        
        object GetValue(string propertyName);

        /// <summary>
        /// Fetches the specified value as a specific nullable type;
        /// </summary>        
        T? GetNullableValue<T>(string propertyName) where T : struct;

        /// <summary>
        /// Fetches the specified value as specific class;
        /// </summary>        
        T GetValue<T>(string propertyName) where T : class;

        /// <summary>
        /// Validates before storing; the result reports a rejected value.
        /// </summary>
        IFogValidationResult SetValue(string sName, object value);
        /// <summary>
        /// Stores the value without any check; for trusted bulk loads.
        /// </summary>
        void SetValueNoValidation(string sName, object value);

        /// <summary>
        /// Checks a value without storing it.
        /// </summary>
        IFogValidationResult ValidateValue(string sName, object value);
    }
}
