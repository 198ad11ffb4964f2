/*
 * Holds the content of one longitudinal profile: its path and section, ground level, pipes,
 * manholes, crossing pipes, table rows and simulation results. Alongside the data it offers
 * selection, extent queries, ID listings, accepting or declining changed elements, and full or
 * shallow copying.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
  public interface ILongitudinalProfileDataset
  {
    double StartPosition { get; set; }

    bool ShowReferenceHeight { get; set; }

    double ReferenceHeight { get; set; }

    IFOGLongitudinalSection LongitudinalSection { get; set; }

    IPath LongitudinalPath { get; set; }

    bool IsEmpty { get; }

    IGroundLevelObject GroundLevel { get; }

    IPipeArray Pipes { get; }

    IManholeArray Manholes { get; }

    ICrossingPipeArray CrossingPipes { get; set; }

    ITableRowArray TableRows { get; }

    ISimulationResultElementSet ResultElementSet { get; }

    ILongitudinalProfileTableAttributes CommonTableAttributes { get; }

    ILongitudinalProfileValuesProvider ValuesProvider { get; set; }

    IFogContentPresentationSettings DatasetSettings { get; set; }

    /// <summary>
    /// Can be set directly, and RecalculateMaxEnvelope is a separate call that refreshes it.
    /// </summary>
    IDomain2D MaxEnvelope { get; set; }

    bool ContainsChangedElements { get; }

    void Clear();

    bool UpdateAllProfileElements();

    /// <summary>
    /// Extent for one unit; GetElementExtents returns a collection of extents, and
    /// GetNetworkElementsOnlyExtent returns a single extent.
    /// </summary>
    IDomain2D GetElementExtent(string unit);

    IDomain2dCollection GetElementExtents();

    string MainProfileUnit { get; }

    IDomain2D GetNetworkElementsOnlyExtent();

    bool Select(IDomain2D domain2D);

    bool SelectManhole(IPoint2D point2D);

    bool DeselectAll();

    bool SelectAll();

    /// <summary>
    /// Works together with ContainsChangedElements and the lists of changed manhole and pipe IDs.
    /// </summary>
    bool AcceptChanges();

    bool DeclineChanges();

    void RecalculateMaxEnvelope();

    /// <summary>
    /// Manhole and pipe IDs are each available both joined into one string and as an array.
    /// </summary>
    string GetManholeIdsAsString();

    string GetPipeIdsAsString();

    string[] GetManholeIds();

    string[] GetPipeIds();

    IFOGLongitudinalSectionContent GetSelectedObjects();

    System.Collections.Generic.IList<string> GetIdsForChangedManholes();

    System.Collections.Generic.IList<string> GetIdsForChangedPipes();

    IProfileTableRow ConstructTableRow(string settingName, string caption, string unit, RowLinkTarget rowLinkTarget);

    /// <summary>
    /// Full and shallow variants exist both for assigning from another dataset and for cloning.
    /// </summary>
    void AssignFrom(ILongitudinalProfileDataset sourceDataset);

    void ShallowAssignFrom(ILongitudinalProfileDataset sourceDataset);

    ILongitudinalProfileDataset Clone();

    ILongitudinalProfileDataset ShallowClone();

    void ConvertToLayoutDataset();
  }
}
