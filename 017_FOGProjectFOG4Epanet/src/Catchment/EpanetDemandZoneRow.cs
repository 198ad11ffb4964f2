/*
 * Per-zone row data built on EpanetControlRow: geometry, catchment id, demand sums, coefficient
 * and total demand. The constructor starts the four numeric values at NaN instead of 0, so
 * arithmetic on an unset value gives NaN, and UseCalculatedTotalDemand starts as true.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Utilities;

namespace FOG.Project.FOG4Epanet.Catchment
{
  internal sealed class EpanetDemandZoneRow : EpanetControlRow
  {
    public EpanetDemandZoneRow()
    {
      SumAllocatedAndUserDemand =
        SumDistributedDemand =
        DemandZoneCoefficient =
        TotalDemand =
          double.NaN;
      UseCalculatedTotalDemand = true;
    }

    public IGeometry Geometry { get; set; }
    public string CatchmentID { get; set; }
    public double SumAllocatedAndUserDemand { get; set; }
    public double SumDistributedDemand { get; set; }
    public double DemandZoneCoefficient { get; set; }
    public double TotalDemand { get; set; }
    public bool UseCalculatedTotalDemand { get; set; }
  }
}
