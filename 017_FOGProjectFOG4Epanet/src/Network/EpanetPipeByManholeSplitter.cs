namespace FOG.Project.FOG4Epanet.Network
{
  using System;
  using ESRI.ArcGIS.Geodatabase;
  using ESRI.ArcGIS.Geometry;
  using FOG.Common;
  using FOG.Interfaces;
  using FOG.Project.Network;

  /// <summary>
  /// Pipe splitter for Epanet project.
  /// </summary>
  internal sealed class EpanetPipeByManholeSplitter : FogPipeByManholeSplitter 
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EpanetPipeByManholeSplitter"/> class.
    /// </summary>
    /// <param name="project">The project context.</param>
    public EpanetPipeByManholeSplitter(ICalveNia project)
      : base(project) { ; }

    /// <summary>
    /// Constructs the buffer to insert.
    /// </summary>
    /// <param name="pipePolyline">The pipe polyline.</param>
    /// <param name="newPipeId">The new pipe id.</param>
    /// <param name="pipeObjectToClone">The pipe object to clone.</param>
    /// <returns>
    /// The buffer to insert.
    /// </returns>
    protected override IFeatureBuffer ConstructBufferToInsert(IPolyline pipePolyline, string newPipeId, IFogObject pipeObjectToClone)
    {
      IFeatureBuffer newFeatureBuffer = base.ConstructBufferToInsert(pipePolyline, newPipeId, pipeObjectToClone);

      // Every split piece is typed as an ordinary pipe, whatever type the cloned pipe had, so it
      // is counted by the pipe statistics.
      PipeElement.SetRowValue(newFeatureBuffer, StructureConstants.Pipes.TYPE, EpanetPipeStructureType.Pipe);
      return newFeatureBuffer;
    }

    /// <summary>
    /// Updates the length of the pipe.
    /// </summary>
    /// <param name="pipeObject">The pipe object.</param>
    protected override void UpdatePipeLength(IFogObject pipeObject)
    {
      // The base method must run first, so the rounding below works on the freshly computed
      // length.
      base.UpdatePipeLength(pipeObject);

      // Manual length is the computed length rounded to LevelPrecision decimals; for example,
      // 12.3456 with precision 2 gives 12.35. A null length is taken as 0.0.
      pipeObject.SetValue(EpanetStructureConstants.Pipes.MANUAL_LENGTH, Math.Round(
        pipeObject.GetValue(StructureConstants.Pipes.LENGTH).ToDouble(0.0), LevelPrecision));
    }
  } // end of class EpanetPipeByManholeSplitter
} // end of namespace FOG.Project.FOG4Epanet.Network
