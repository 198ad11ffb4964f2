/*
 * A pipe key whose equality and hash use only ID, so MiddlePoint is ignored in sets and
 * dictionaries.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Network
{
    public class PipeForStructureConstruction
    {
        public string ID { get; set; }
        public IPoint MiddlePoint { get; set; }

        public override int GetHashCode()
        {
            // Null and empty IDs both hash to 0, which stays consistent with Equals.
            return !string.IsNullOrEmpty(ID) ? ID.GetHashCode() : 0;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is PipeForStructureConstruction)) return false;
            var other = (PipeForStructureConstruction)obj;
            return this.ID == other.ID;
        }
    }
}
