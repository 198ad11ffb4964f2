/*
 * Declares connection breaking for site areas. A factory makes, per runoff source element, a
 * selector with a query filter and an invalid-connection check. Two strategies break connections,
 * one for a site element inside a geometry and one without arguments for site data.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IFogRunoffSourceFeaturesSelector
  {
    IQueryFilter CreateQueryFilter();
    bool IsConnectionReallyInvalid(IFeature feature);
  }

  public interface IFogSiteAreaConnectionBreakingStrategy
  {
    IFogStructure Structure { get; set; }
    IFogProgressBar ProgressBar { get; set; }
    IFogConnectionTableRowCollection ConnectionTableRows { get; set; }
    void BreakSiteConnections(IFogElement siteElement, IGeometry queryGeometry);
  }

  public interface IFogSiteAreasConnectionBreakingStrategy
  {
    IFogProgressBar ProgressBar { get; set; }
    IFogConnectionTableRowCollection ConnectionTableRows { get; set; }
    void BreakSiteDataConnections();
  }

  public interface IFogSitesWithCompromizedConnectionsSelectorFactory
  {
    IFogRunoffSourceFeaturesSelector Create(IFogElement runoffSourceElement);
  }
}
