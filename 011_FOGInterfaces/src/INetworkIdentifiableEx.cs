/*
 * Adds a settable integer OID to the string network ID.
 */
namespace FOG.Interfaces
{
	public interface INetworkIdentifiableEx : INetworkIdentifiable
	{
		int OID { get; set; }

	}
}
