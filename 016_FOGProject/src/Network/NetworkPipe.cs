/*
 * Holds a pipe's ID, object ID, end manhole IDs and a flag telling whether its geometry was
 * digitized against the logical direction.
 */
namespace FOG.Project.Network
{
    internal class NetworkPipe
    {
        public NetworkPipe()
        {
            
        }

        public NetworkPipe(string id, int oid, string fromManholeId, string toManholeId)
        {
            ID = id;
            OID = oid;
            FromManholeID = fromManholeId;
            ToManholeID = toManholeId;
        }

        public string ID { get; set; }
        public int OID { get; set; }
        public string FromManholeID { get; set; }
        public string ToManholeID { get; set; }

        public bool IsPipeDigitizedAgainstLogicalDirection { get; set; }
    }
}
