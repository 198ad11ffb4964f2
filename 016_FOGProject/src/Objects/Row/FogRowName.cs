/*
 * Simple row name holding an ID, an OID and the owning element.
 */
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public class FogRowName : IFogRowName
    {
        public string ID { get; set; }
        public int OID { get; set; }

        public IFogElement Element { get; private set; }

        public FogRowName(IFogElement element)
        {
            Element = element;
            // -1 marks a name without an OID; the name collections treat any negative OID as
            // absent.
            OID = -1;
        }

        public FogRowName(IFogElement element, string id) : this(element)
        {
            ID = id;
        }
    }
}
