/*
 * Declares the parts of batch assignment of runoff sources to connection points. A batch assigner
 * runs Assign with a main and an auxiliary progress bar and exposes results. Those results merge
 * with other results, gather newly created object ids under string keys, and pass an empty-name
 * flag to a report collector. Connection point sets are initialized from an element, filtered by
 * sewer type or site layer type within a boundary, and searched, and a single catchment assigner
 * uses them for one catchment feature.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia
{
  public interface IHeAutomaticAssignmentReportCollector
  {
    bool WereSourcesWithEmptyNamesFoundAndIgnored { get; set; }
  }

  public interface IHeBatchRunoffSourceAssigner
  {
    void Assign();
    IFogProgressBar ProgressBar { get; set; }
    IFogProgressBar AuxiliaryProgressBar { get; set; }
    IHeBatchRunoffSourceAssignerResults Results { get; }
  }

  public interface IHeBatchRunoffSourceAssignerResults
  {
    /// <summary>
    /// Ids are int lists grouped under string keys, and AddNewlyCreatedOids takes the same shape.
    /// </summary>
    IDictionary<string, IList<int>> NewlyCreatedOids { get; }
    bool WereSourcesWithEmptyNamesFoundAndIgnored { get; set; }
    void Add(IHeBatchRunoffSourceAssignerResults otherResult);
    void AddNewlyCreatedOids(IDictionary<string, IList<int>> newlyCreatedOids);
    void SubmitReport(IHeAutomaticAssignmentReportCollector reportCollector);
  }

  public interface IHeBatchSiteDataAssigner: IHeBatchRunoffSourceAssigner
  {
    IHeCoreAutomaticSiteAssigningOptions Options { get; set; }
  }

  public interface IHeRunoffSourceClassAssignerResults
  {
    /// <summary>
    /// The property has no setter, but the List it returns is itself mutable, while
    /// ExistingSourcesAffected is settable.
    /// </summary>
    List<IRunoffAreaDescription> NewlyCreatedSources { get; }
    IEnumerable<IFogRowName> ExistingSourcesAffected { get; set; }
    bool WereSourcesWithEmptyNamesFoundAndIgnored { get; set; }
    void Add(IHeRunoffSourceClassAssignerResults otherResults);
  }

  public interface IHeCoreAssignableConnectionPoints
  {
    void Initialize(IFogElement connectionPointElement);
    IFogElement ConnectionPointElement { get; }
    bool UseSelectedConnectionPointsOnly { get; set; }
    void PrepareSewerTypeCompatibleFilter(HeSewerType catchmentType, IGeometry connectionPointsBoundary);
    void PrepareSiteAreaTypeCompatibleFilter(SiteLayerType siteLayerType, IGeometry connectionPointsBoundary);
    FOGCursor Search();
    IGeometry GetGeometryForConnectionPoints(IFeature feature);
  }

  /// <summary>
  /// CatchmentFeature must be set before Assign is called, and IsAssignmentPossible lets a caller
  /// skip rows that cannot be assigned, given the existing connections of the row.
  /// </summary>
  public interface IHeSingleCatchmentAssigner
  {
    IHeCoreAssignableConnectionPoints ConnectionPoints { get; set; }
    bool IsAssignmentPossible(IFogConnectionTableRowCollection conflictingConnections);
    IFeature CatchmentFeature { get; set; }
    void Assign();
    IList<FogCatchmentDescription> NewCatchments { get; }
  }

  public interface IHeThiessenSingleCatchmentAssigner
  {
    /// <summary>
    /// A separate interface holding only the IsOrigiallySelected flag; it does not extend
    /// IHeSingleCatchmentAssigner.
    /// </summary>
    bool IsOrigiallySelected { get; set; }
  }
}
