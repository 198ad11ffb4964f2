namespace Evdania.Extran.Database
{
    /// <summary>
    /// One network element of a group: a node (Knoten) or an edge (Kante), by name.
    /// </summary>
    public class Gruppenzuordnung
    {
        public int Id { get; set; }

        public int GruppeId { get; set; }

        public string Gruppe { get; set; }

        public string ElementName { get; set; }

        public bool IsKnoten { get; set; }

        public bool IsKante
        {
            get { return !IsKnoten; }
        }
    }
}
