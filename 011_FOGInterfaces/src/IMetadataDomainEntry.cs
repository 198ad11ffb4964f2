/*
 * A domain entry made of a read-only value and its alias.
 */
namespace FOG.Interfaces
{
	public interface IMetadataDomainEntry
	{
		string Value { get; }

		string Alias { get;}
	}
}
