using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGNetwork.
  /// </summary>
  public interface IFogNetwork
  {
    /// <summary>
    /// Concert current pipe selection into a newly constructed network path
    /// </summary>
    IFogNetworkPath CollectSelectionToNetworkPath(IFogNetworkPathConverter pathConverter, bool collectStructures);

    /// <summary>
    /// Reread objects located on the path in the current project
    /// </summary>
    IFogNetworkPath RestoreExistingNetworkPath(IFogNetworkPathConverter pathConverter, IList<string> manholeIds, IList<string> pipeIds, bool collectStructures);

    /// <summary>
    /// Duplicates manholes if netwok is going over another one twice in order to
    /// use regular existing logic
    /// </summary>
    void DuplicateManholes(IFogNetworkPath pathSelection);

    /// <summary>
    /// Create fictive manhole that serves for adding new manholes to network model
    /// </summary>
    int CreateSeparateManhole(INewManholeSource manholeSource);

		/// <summary>
		/// Makes a manhole at the point; unlike CreateSeparateManhole it takes a bare point.
		/// </summary>
		int CreateManholeUnsafe(IPoint point);

    /// <summary>
    /// Returns false when the pipe network could not be created.
    /// </summary>
    bool CreatePipeNetwork(INewNetworkPathSource pathSource);

    /// <summary>
    /// Splits the pipe at the manhole.
    /// </summary>
    void SplitPipeByManhole(int splitPipeOid, int splittingManholeOid);

    /// <summary>
    /// Slope from the two levels and the length, in display units.
    /// </summary>
    double CalculateSlopeInFormattedUnits(double fromLevel, double toLevel, double length);

    IFogNetworkSelection Selection { get; }

    IFogOldStyleValidations ErrorCheckingItems { get; }


    string TemporaryGroupLayer { get; }

    void PerformErrorChecking();
    /// <summary>
    /// Removes the named temporary layer; returns whether it succeeded.
    /// </summary>
    bool DeleteInfoTemporaryLayer(string name, IGeoFeatureLayer featureLayer);

    /// <summary>
    /// Name of the model field for top level; the following members name the other model fields.
    /// </summary>
    string ModelTopLevelFieldName { get; }
    
    string ModelTopStatusFieldName { get; }
    
    string ModelBottomLevelFieldName { get; }
    
    string ModelBottomStatusFieldName { get; }
    
    string ModelRoughnessFieldName { get; }
    
    string ModelPipeStructureTypeFieldName { get; }

    void ShowNetworkStatistics();

    /// <summary>
    /// Moves pipe ends onto manholes.
    /// </summary>
    void SnapPipesToManholes();

    /// <summary>
    /// Adds manholes where pipe ends have none.
    /// </summary>
    void CreateMissingManholes();

    /// <summary>
    /// How pipe levels are located.
    /// </summary>
    PipeLevelLocationType PipeLevelType { get; }


    IAdjustLevels LevelAdjuster { get; }
    ILevelAssignerWithGui LevelAssignerGui { get; }

    /// <summary>
    /// Told which network objects (ids by element name) were moved or deleted.
    /// </summary>
    void OnNetworkObjectsMoved(IDictionary<string, List<string>> list);
    void OnNetworkObjectsDeleted(IDictionary<string, List<string>> list);
  }
}
