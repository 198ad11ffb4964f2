/*
 * Naming strategy for parameter classes with a parameterless constructor: it validates, creates a
 * new validly named item among existing ones, and renames an existing item, using a parent control
 * for both.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  public interface IPocoNameManipulationStrategy<T> where T: class, IPocoParameter, new()
  {
    void Validate();

    T GetNewItemWithValidName(Control parent, IEnumerable<T> existingItems);

    string GetNewNameForExistingItem(Control parent, T existingItem);
  }
}
