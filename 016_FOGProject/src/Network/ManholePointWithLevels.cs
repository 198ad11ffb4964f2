/*
 * Manhole levels with a fixed ID and a settable point, starting with no levels and unknown status.
 */
namespace FOG.Project.Network
{
   using ESRI.ArcGIS.Geometry;

   public class ManholePointWithLevels : ManholeLevels
   {
      public ManholePointWithLevels(string id)
      {
         ID = id;
      }

      public string ID { get; private set; }

      public IPoint Point { get; set; }
   }
}
