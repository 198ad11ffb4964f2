using System;
using System.Collections;

namespace FOG.Interfaces
{
  /// <summary>
  /// List of assignment components that share one source and raise Changed.
  /// </summary>
  public interface IManualAssignmentComponentCollection : IEnumerable
  {
    event EventHandler<ManualAssignmentChangedEventArgs> Changed;

    /// <summary>
    /// Matches by element and ID.
    /// </summary>
    bool Contains(IFogElement element, string id);

    /// <summary>
    /// Removes the components matching the condition, and from the others their matching children.
    /// </summary>
    void RemoveAllWhere(Predicate<IManualAssignmentComponent> condition);
  }
}
