using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// List of assignment components that share one source and raise Changed.
  /// </summary>
  public interface IManualAssignmentComponentCollection : IList<IManualAssignmentComponent>
  {
    event EventHandler<ManualAssignmentChangedEventArgs> Changed;

    /// <summary>
    /// Matches by element and ID.
    /// </summary>
    bool Contains(IFogElement element, string id);
  }
}
