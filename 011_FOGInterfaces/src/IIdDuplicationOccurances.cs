/*
 * Pairs a read-only ID with a settable count of its total occurrences.
 */
namespace FOG.Interfaces
{
	public interface IIdDuplicationOccurances
	{
		string Id { get;}
		int TotalOccurances { get; set; }
	}
}
