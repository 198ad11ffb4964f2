using System;
using System.Diagnostics;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7.SpecificObjects.Parameters;

namespace CalveNia.HE7Flooding2D.Parameters.Segmentclass2D
{
  /// <summary>
  /// Element of <see cref="He7Segmentclass2D"/> .
  /// </summary>
  internal class He7Segmentclass2D : He7Parameter, IHe7Segmentclass2D
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="He7Segmentclass2D" /> class.
    /// </summary>
    /// <param name="row">The row.</param>
    public He7Segmentclass2D(IFogRow row)
      : base(row)
    { }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets unique ID (possibly combination of values in the items properties, formatted in a suitable manner).
    /// </summary>
    public override string ID
    {
      // The ID is the class ID as text; a null ClassID converts to an empty string.
      get { return Convert.ToString(ClassID); }
    }

    /// <summary>
    /// ID of the segment class
    /// </summary>
    public int? ClassID
    {
      // Null when the row holds no ID value.
      [DebuggerStepThrough]
      get { return Row.GetNullableRowValue<int>(Flooding2DStructureConstants.SegmentClass.ID); }
      // Setting null is passed through to the row unchanged.
      set { SetRowValue(Flooding2DStructureConstants.SegmentClass.ID, value); }
    }

    /// <summary>
    /// A short description of a segment class
    /// </summary>
    public string Description
    {
      [DebuggerStepThrough]
      get { return Row.GetRowValue<string>(Flooding2DStructureConstants.SegmentClass.DESCRIPTION); }
      [DebuggerStepThrough]
      set { SetRowValue(Flooding2DStructureConstants.SegmentClass.DESCRIPTION, value); }
    }

    /// <summary>
    /// Additional height above segment level for overflow detection
    /// </summary>
    public double? OverflowHeight
    {
      [DebuggerStepThrough]
      get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.SegmentClass.OVERFLOW_HEIGHT); }
      [DebuggerStepThrough]
      set { SetRowValue(Flooding2DStructureConstants.SegmentClass.OVERFLOW_HEIGHT, value); }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Assigns new ID to the item
    /// </summary>
    /// <param name="newId">The value to be assigned to the <see cref="ID"/> property.</param>
    public override void AssignId(string newId)
    {
      // newId must be an integer string; anything else makes Convert.ToInt32 throw, and null gives
      // 0. SegmentClassValidator limits names to 0 to 99 before they reach here.
      ClassID = Convert.ToInt32(newId);
    }

    #endregion
  }
}
