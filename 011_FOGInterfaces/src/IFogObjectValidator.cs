/*
 * CanValidateElementField lets callers pick validators by element and field name. Each validate
 * method then checks one property value, with the second also taking predefined values.
 */
namespace FOG.Interfaces
{
    public interface IFogObjectValidator
    {
        bool CanValidateElementField(string fogElementName, string fogFieldName);
        IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value);
        IFogValidationResult ValidateWithPredefinedValues(IFogObject sender, string propertyName, object value, IFOGValuesDictionary predefinedValues);
    }
}
