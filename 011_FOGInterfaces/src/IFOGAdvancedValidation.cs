/*
 * Validates a named value against a dictionary of additional values and returns a validation
 * result.
 */
namespace FOG.Interfaces
{
    public interface IFOGAdvancedValidation
    {
        IFogValidationResult ValidateValue(string sName, object value, IFOGValuesDictionary additionalValues);
    }
}
