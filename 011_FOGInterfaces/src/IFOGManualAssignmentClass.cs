using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Designed for manual assignment of abstract names to names on a layer and a field. It
  /// includes strategy (assigment mechanism), update query support, correspondent field or
  /// fields (geometry).
  /// </summary>
  public interface IFogManualAssignmentClass
  {
    IFogElement Element { get; }

    /// <summary>
    /// Reads the ID for this class from a connection table row.
    /// </summary>
    string GetIdFrom(IFogConnectionTableRow connectionRow);

    /// <summary>
    /// Names of features that fall inside the query geometry.
    /// </summary>
    IFogManualAssignmentNames GetFeatureData(IGeometry queryGeometry, CursorOptions options);

    /// <summary>
    /// Selects the rows in the collection that refer to the given id.
    /// </summary>
    IFogConnectionTableRowCollection FindAmong(IFogConnectionTableRowCollection rows, string id);

    /// <summary>
    /// Reads the ID for this class from a runoff source assignment.
    /// </summary>
    string GetIdFrom(IFogRunoffSourceAssignment assignment);

    /// <summary>
    /// Checks the assignments and returns the assignment errors found.
    /// </summary>
    IEnumerable<IAreaAssignmentError> Check(IEnumerable<IFogRunoffSourceAssignment> assignments);

    /// <summary>
    /// The assignments that concern this class.
    /// </summary>
    IEnumerable<IFogRunoffSourceAssignment> ChooseAssociatedAssignments(IEnumerable<IFogRunoffSourceAssignment> assignments);

    /// <summary>
    /// Builds the assignment linking the source to the new target, ready to insert.
    /// </summary>
    IFogRunoffSourceAssignment CreateNewAssignmentToInsert(IManualAssignmentSource source, IFogManualAssignmentNewTarget target);
  }
}
