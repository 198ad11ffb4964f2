/*
 * Holds a manhole's nullable top and bottom levels, each with a measurement status that starts as
 * Unknown; bottom-level checks require a real number, and the stricter check also requires a known
 * status.
 */
using FOG.Interfaces;

namespace FOG.Project
{
   public class ManholeLevels : IManholeLevels
   {
      public ManholeLevels()
      {
         TopStatus = BottomStatus = fogMeasurementTypes.Unknown;
         TopLevel = BottomLevel = null;
      }

      public double? TopLevel { get; set; }
      public double? BottomLevel { get; set; }
      public fogMeasurementTypes TopStatus { get; set; }
      public fogMeasurementTypes BottomStatus { get; set; }

      public bool IsBottomLevelDefined()
      {
         return IsBottomLevelDefinedIgnoreStatus() && BottomStatus != fogMeasurementTypes.Unknown;
      }

      public bool IsBottomLevelDefinedIgnoreStatus()
      {
         // The null test runs first, so the cast to double never happens on a null level, and NaN
         // is treated like no value.
         return (BottomLevel != null && !double.IsNaN((double)BottomLevel));
      }
   }
}
