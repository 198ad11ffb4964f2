/*
 * Records whether a layer could be validated and how many of its items were invalid.
 */
namespace FOG.Interfaces
{
	public interface ILayerValidationResult
	{
		bool AbleToValidate { get; set; }
		int InvalidItemsCount { get; set; }
	}
}
