/*
 * Looks up values for a construct object by table row and element name. GetValues returns an array
 * for several field names, and GetUnformattedValues returns a single object for one field name.
 */
namespace FOG.Interfaces
{
	public interface ILongitudinalProfileValuesProvider
	{
		object[] GetValues(IConstructObject ownerObject, string tableRowName, string elementName, string[] fieldNames);

		object GetUnformattedValues(IConstructObject ownerObject, string tableRowName, string elementName, string fieldName);
	}
}
