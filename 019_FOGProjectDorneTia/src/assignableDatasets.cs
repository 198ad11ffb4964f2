/*
 * Declares datasets that store references from runoff sources to connection points. The base
 * dataset clears those references in several scopes, sets them from an assignment on a feature or
 * feature buffer, and tells whether a feature may be assigned or calculated. Catchment and runoff
 * source datasets add query filters, and each is built by its own factory from an element. The
 * options object limits clearing, and the partial assignment carries an inlet id, a type and a
 * lock state.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IHeAssignableDataset: IFogAssignableDataset
  {
    /// <summary>
    /// This overload takes the ids as a HashSet together with one site row, while the progress bar
    /// overloads accept any sequence.
    /// </summary>
    void NullifyConnectionPointReferences(IRow siteRow, HashSet<string> connectionPointIds, IHeNullifyConnectionPointReferenceOptions options);
    void NullifyConnectionPointReferencesForRunoffSources(IEnumerable<string> ids, IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options);
    void NullifyConnectionPointReferences(IEnumerable<string> connectionPointIds, IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options);
    void NullifyConnectionPointReferences(IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options);
    void NullifyConnectionPointReferencesForConnections(IEnumerable<HeConnectionVisualizationRow> connections, IFogProgressBar progressBar);
    void SetConnectionPointReferenceToRunoffSource(IFeatureBuffer feature, IFogRunoffAreaAssignment assignment);
    void SetConnectionPointReferenceToRunoffSource(IFeature feature, IFogRunoffAreaAssignment assignment);
    HeSewerType GetAllowedConnectionsDiapason(IFeatureBuffer feature);
    bool IsAssignmentAllowed(IFeatureBuffer feature);
    bool IsAssignmentAllowed(IFeature feature);
    bool IsCalculationAllowed(IFeatureBuffer feature);
    bool IsCalculationAllowed(IFeature feature);
  }

  public interface IHeNullifyConnectionPointReferenceOptions
  {
    bool OverrideLocked { get; set; }
    bool OnlySelectedAreas { get; set; }
  }

  public interface IHePartialAreaAssignment: IFogRunoffAreaAssignment, IFogClone
  {
    string InletId { get; set; }
    HeSewerType ConnectionPointType { get; set; }
    bool IsLocked { get; set; }
    bool Locked { get; set; }
  }

  public interface IHeCatchmentAssignmentDataset: IHeAssignableDataset
  {
    IQueryFilter CreateValidCatchmentsOfTypeQuery(HeSewerType sewerType);
  }

  public interface IHeCatchmentAssignmentDatasetFactory
  {
    IHeCatchmentAssignmentDataset CreateDataset(IFogElement catchmentElement);
  }

  public interface IHeRunoffSourceAssignmentDataset: IHeAssignableDataset
  {
    /// <summary>
    /// Read-only per dataset, whereas GetSiteLayerType is asked for each feature.
    /// </summary>
    SiteLayerType PredefinedSiteLayerType { get; }
    SiteLayerType GetSiteLayerType(IFeature feature);
    IQueryFilter CreateAllAssignableQuery();
    IQueryFilter CreateAllPossiblyCatchmentDependentQuery();
    bool IsCatchmentIndependentAssignment(IFeature feature);
    bool IsContainingConnectionPointReference(IFeature feature);
    bool IsArbitrarilyAssignable();
  }

  public interface IHeRunoffSourceAssignmentDatasetFactory
  {
    /// <summary>
    /// Builds from an element plus a preset site layer type, or from a site layer alone.
    /// </summary>
    IHeRunoffSourceAssignmentDataset CreateDataset(IFogElement element, SiteLayerType predefinedLayerType);
    IHeRunoffSourceAssignmentDataset CreateDataset(IFogSiteLayer siteLayer);
  }
}
