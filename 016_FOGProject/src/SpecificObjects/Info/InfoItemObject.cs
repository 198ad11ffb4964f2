/*
 * Wraps one integer OID, set once by the constructor and read-only to outside code.
 */
using System;


namespace FOG.Project.SpecificObjects.Info
{
    public class InfoItemObject
    {
        public InfoItemObject(Int32 oid)
        {
            OID = oid;
        }

        public Int32 OID { get; private set; }
    }
}
