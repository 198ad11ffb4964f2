using System;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    ///  Represent an entry in JUNCTIONS_DEMANDS_Z table.
    ///  Contains these fields:
    /// 
    ///   JUNC_ID Text(32), takes the node ID
    ///   DEMAND Single, 
    ///   DEMAND_PAT_ID Text(32), the ID of the demand pattern, to be exported in the Junctions Demand
    ///   DEMAND_TYPE Text(32), the type of demand specified for the junction (Designed/Historical/Other Type of Consumption)
    ///   DEMAND_ZONE_ID Text(32), the demand zone to wich the demand belongs
    ///   DEMAND_ZONE_COEFFICIENT, the coefficient to be used for the demand pattern, if one is used, designed as 1, historical as 2 and so on
    ///   DEMAND_TYPE_COEFFICIENT, the coefficient to be used for the demand type (i.e. the percent of the demand consumed by a specific usage type)
    /// 
    /// </summary>
    internal sealed class JunctionDemand
    {
        public string JunctionID { get; set; }
        public object Demand { get; set; }
        public string DemandPatternID { get; set; }
        public string DemandType { get; set; }
        public string DemandZoneID { get; set; }
        public object DemandZoneCoefficient { get; set; }
        public object DemandTypeCoefficient { get; set; }

        /// <summary>
        /// Equality ignores both coefficients; demands are compared as doubles, so boxed values of
        /// different numeric types can still be equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            JunctionDemand other = obj as JunctionDemand;
            if (other != null)
            {
                bool demandsEqual = false;
                if (other.Demand != null && Demand != null)
                {
                    demandsEqual = Convert.ToDouble(other.Demand) == Convert.ToDouble(Demand);
                }
                else if (other.Demand == null && Demand == null)
                {
                    demandsEqual = true;
                }
                return
                    other.JunctionID == JunctionID &&
                    demandsEqual != false &&
                    other.DemandPatternID == DemandPatternID &&
                    other.DemandType == DemandType &&
                    other.DemandZoneID == DemandZoneID;
            }
            return false;
        }

        /// <summary>
        /// The hash is by reference, so two instances that are Equals usually hash differently and
        /// will not match as dictionary or set keys.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
