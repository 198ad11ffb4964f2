using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// One row in manual assignment, with its source, its targets and its errors.
  /// </summary>
  public interface IManualAssignmentComponent
  {
    /// <summary>
    /// Raised when the assignment changes.
    /// </summary>
    event EventHandler<ManualAssignmentChangedEventArgs> Changed;

    int ObjectId { get; }

    string ID { get; }

    IFogElement Element { get; }

    ISimplifiedRowName Name { get; }

    /// <summary>
    /// The component this one is assigned from.
    /// </summary>
    IManualAssignmentComponent AssignmentSource { get; set; }

    IFogConnectionTableRow ConnectionRow { get; }

    IList<IAreaAssignmentError> Errors { get; }

    /// <summary>
    /// Components assigned to this one.
    /// </summary>
    IManualAssignmentComponentCollection AssignmentTargets { get; }
  }
}
