/*
 * Declares contracts for assigning constructed runoff areas to simplified connection points.
 * Points are kept in a collection, looked up by id, and carry a sewer type and a shape. Distance
 * results pair a point id and sewer type with a distance and an anchor geometry on the point. A
 * default assigner takes one runoff source, and a builder draws the result from a structure and
 * the area items.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.DorneTia.Catchment.Connection;

namespace FOG.Project.DorneTia.Catchment
{
  public interface IHeAssignmentVisualizationBuilder
  {
    IFogProgressBar ProgressBar { get; set; }
    IFogStructure Structure { get; set; }
    HeItemsForConnectionLineVisualization Areas { get; set; }
    void Build();
  }

  public interface IHeConstructedAreaRunoffSource
  {
    int Oid { get; set; }
    string AreaId { get; set; }
    IGeometry Geometry { get; set; }
    IFogRunoffSourceAreaType AreaType { get; set; }
    bool NoRunoff { get; set; }
    HeSewerType SewerType { get; set; }
  }

  public interface IHeDefaultAreaAssigner
  {
    void AssignAreaToConnectionPoint(IHeConstructedAreaRunoffSource runoffSource);
  }

  public interface IHeSimplifiedConnectionForAssignment
  {
    string Id { get; set; }
    HeSewerType SewerType { get; set; }
    IGeometry Shape { get; set; }
  }

  public interface IHeSimplifiedConnectionPointDistance
  {
    string Id { get; set; }
    HeSewerType SewerType { get; set; }
    double Distance { get; set; }
    IGeometry AnchorOnConnectionPoint { get; set; }
  }

  public interface IHeSimplifiedConnectionsCollection
  {
    void Add(IHeSimplifiedConnectionForAssignment inlet);
    IHeSimplifiedConnectionForAssignment GetConnectionPointById(string inletId);
  }
}
