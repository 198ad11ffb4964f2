/*
 * Names a lookup table together with its ID field and its lookup field.
 */
namespace FOG.Interfaces
{
	public interface ILookupTableReference
	{
		string TableName { get; }

		string IdFieldName { get; }

		string LookupFieldName { get; }
	}
}
