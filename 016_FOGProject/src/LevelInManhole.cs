/*
 * Pairs an optional level with its measurement status; a new instance has no level and the
 * TypeCount status, which IsLevelDefined treats as having no status.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    public sealed class LevelInManhole : ILevelInManhole
    {
        public LevelInManhole()
        {
            Status = fogMeasurementTypes.TypeCount;
            Level = null;
        }

        #region ILevelInManhole Members

        public double? Level { get; set; }

        public fogMeasurementTypes Status { get; set; }

        #endregion

        public bool IsLevelDefined()
        {
            // Level 3.2 with status TypeCount passes the ignore-status check but returns false
            // here.
            return IsLevelDefinedIgnoreStatus() && Status != fogMeasurementTypes.TypeCount;
        }

        public bool IsLevelDefinedIgnoreStatus()
        {
            // A null level or a NaN level both count as undefined.
            if (Level != null)
                return !double.IsNaN(Level.Value);

            return false;
        }
    }
}
