/*
 * Compares connection table rows by value. Two rows are equal when their OID, the Assigned,
 * Changed, Created and Locked values, and both ids match.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class ConnectionTableRowComparer: EqualityComparer<IFogConnectionTableRow>
    {
        public override bool Equals(IFogConnectionTableRow x, IFogConnectionTableRow y) 
        {
            if (ReferenceEquals(x, y)) 
                return true; 
            // A null row equals only another null. The earlier reference check already returned
            // true when both are null.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) 
                return false;

            return x.OID == y.OID &&
                   x.Assigned == y.Assigned &&
                   x.Changed == y.Changed &&
                   x.Created == y.Created &&
                   x.Locked == y.Locked &&
                   x.ConnectionPointID == y.ConnectionPointID &&
                   x.CatchmentID == y.CatchmentID; 
        } 
       
        public override int GetHashCode(IFogConnectionTableRow obj) 
        {
            if (ReferenceEquals(obj, null)) 
                return 0; 
            
            // The hash XORs the same fields that Equals compares, so rows that are equal always
            // get equal hashes.
            var timeStampHash = obj.OID ^
                                obj.Locked.GetHashCode() ^
                                obj.Assigned.GetHashCode() ^
                                obj.Changed.GetHashCode() ^
                                obj.Created.GetHashCode();

            // Null ids hash as the empty string, so a row with a missing id can still be hashed.
            var idHash = (obj.CatchmentID ?? string.Empty).GetHashCode() ^
                         (obj.ConnectionPointID ?? string.Empty).GetHashCode();

            return timeStampHash ^ idHash; 
        } 
    }
}
