/*
 * Joins two manual assignment contracts and adds setting a row's geometry and a check of whether a
 * source may not go to a new target.
 */
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IHeManualAssignmentStrategy: IFogManualAssignmentStrategy, IFogManualAssignmentClass
  {
    void SetGeometry(IFogConnectionTableRow row, IGeometry geometry);
    bool IsFeatureAssignmentForbidden(IManualAssignmentSource assignmentSource, IFogManualAssignmentNewTarget newTarget, IFogRunoffSourceAssignmentDomain assignmentsDomain); 
  }
}
