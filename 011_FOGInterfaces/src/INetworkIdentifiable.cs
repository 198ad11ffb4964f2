/*
 * Anything that carries a settable string ID within a network.
 */
namespace FOG.Interfaces
{
	public interface INetworkIdentifiable
	{
		string ID { get; set; }
	}
}
