/*
 * Enumerable domain entries that can be looked up by domain value, either through an indexer or as
 * an alias string.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IMetadataDomainDescription: IEnumerable<IMetadataDomainEntry>
	{
		string GetAliasByValue(string value);

		IMetadataDomainEntry this[string domainValue] { get; }
		
	}
}
