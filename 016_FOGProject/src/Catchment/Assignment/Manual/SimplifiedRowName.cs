/*
 * Immutable pair of an object id and a string id. The debugger shows both, with <empty> when Id is
 * null or empty.
 */
using System.Diagnostics;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    [DebuggerDisplay("OID = {Oid} | ID = {string.IsNullOrEmpty(Id) ? \"<empty>\" : Id,nq}")]
    public class SimplifiedRowName : ISimplifiedRowName
    {
        public SimplifiedRowName(int oid, string id)
        {
            Oid = oid;
            Id = id;    
        }
        
        public int Oid { get; private set; }
        public string Id { get; private set; }
    }
}
