using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// CreateQueryFilter narrows down the candidate features in the database, and
  /// IsConnectionReallyInvalid then rechecks each feature that is returned.
  /// </summary>
  public interface IFogRunoffSourceFeaturesSelector
  {
    IQueryFilter CreateQueryFilter();
    bool IsConnectionReallyInvalid(IFeature feature);
  }

  /// <summary>
  /// Removes connection references from sites of one element, limited to the features that the
  /// selector marks invalid.
  /// </summary>
  public interface IFogSiteAreaConnectionBreakingStrategy
  {
    IFogStructure Structure { get; set; }
    IFogProgressBar ProgressBar { get; set; }
    void BreakSiteConnections(IFogElement siteElement, IFogRunoffSourceFeaturesSelector sitesSelection);
  }

  public interface IFogSiteAreasConnectionBreakingStrategy
  {
    IFogProgressBar ProgressBar { get; set; }
    void BreakInvalidSiteDataConnections();
  }

  public interface IFogSitesWithCompromizedConnectionsSelectorFactory
  {
    IFogRunoffSourceFeaturesSelector Create(IFogElement runoffSourceElement);
  }
}
