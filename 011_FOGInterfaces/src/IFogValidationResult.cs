/*
 * Describes one validation outcome: the checked object, property and value, a result type, a
 * caption and a message, all of them settable.
 */
namespace FOG.Interfaces
{
	public interface IFogValidationResult
	{
		string Caption { get;  set; }
		IFogObject FogObject { get;  set; }
		string Message { get;  set; }
		string PropertyName { get; set; }
		bool Validated { get; set; }
		FogValidationResultTypes ValidationResultType { get; set; }
		object Value { get; set; }
	}
}
