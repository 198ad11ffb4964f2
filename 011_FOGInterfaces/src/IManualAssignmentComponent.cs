using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// One row in manual assignment (a source or a target), with its errors.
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

    IList<IAreaAssignmentError> Errors { get; }
  }
}
