/*
 * Declares a disposable test of whether a catchment overlaps a runoff source's site feature.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia
{
  public interface IFogAreaIntersectingCatchmentIndicator: IDisposable
  {
    bool IsRunoffSourceOverlappedByCatchment(IHeRunoffSourceAssignmentDataset sourceDataset, IFeature siteFeature);
  }
}
