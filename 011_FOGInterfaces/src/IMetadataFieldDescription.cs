/*
 * Describes a field by its internal name and alias name, plus a domain flag and a domain
 * description.
 */
namespace FOG.Interfaces
{
	public interface IMetadataFieldDescription
	{
		string InternalName { get; }

		string AliasName { get; }

		bool IsDomain { get; }

		IMetadataDomainDescription Domain { get; }

		string ToString();
	}
}
