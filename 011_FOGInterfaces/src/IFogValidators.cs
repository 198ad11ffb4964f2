/*
 * Declares the validation entry points: a live warning check on one property value that returns a
 * single result, an error-checking run with no return value, validation definitions looked up by
 * group name, and Store.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IFogValidators
	{
		IFogValidationResult ValidateForLiveWarning(IFogObject sender, string propertyName, object value);

		/// <summary>
		/// Same check, but it also takes a dictionary of predefined values next to the checked
		/// value.
		/// </summary>
		IFogValidationResult ValidateForLiveWarning(IFogObject sender, string propertyName, object value, IFOGValuesDictionary predefinedValues);

		void ValidateForErrorChecking();

		ICollection<string> GetAllGroups();

		IList<IFogValidationDefinition> GetGroupValidations(string groupName);

		void Store();
	}
}
