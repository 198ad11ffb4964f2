/*
 * Pairs a manhole ID with a point; equality and hashing use only the ID, so entries with the same
 * ID match in sets and dictionaries whatever their points are.
 */
namespace FOG.Project.Network
{
   using ESRI.ArcGIS.Geometry;

   public class ManholeForStructureConstruction
   {
      public string ID { get; set; }
      public IPoint Point { get; set; }

      public override int GetHashCode()
      {
         if (!string.IsNullOrEmpty(ID))
            return ID.GetHashCode();
         // Null and empty IDs share hash 0.
         return 0;
      }

      public override bool Equals(object obj)
      {
         if (obj == null || !(obj is ManholeForStructureConstruction))
            return false;

         var item = (ManholeForStructureConstruction)obj;

         return ID == item.ID;
      }
   }
}
