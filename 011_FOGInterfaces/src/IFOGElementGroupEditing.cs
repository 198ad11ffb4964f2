/*
 * Describes group editing of one element: Load with a selection flag, Save, the element's name,
 * state flags for selection and full data, a field presentation and the edited objects.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGElementGroupEditing.
  /// </summary>
  public interface IFogElementGroupEditing
  {
    void Load(bool selection);

    void Save();

    string Name { get; }

    IFogElement Element { get; }

    bool IsSelectionLoaded { get; }

    bool IsAllDataLoaded { get; }

    IFogElementGroupEditingPresentation Presentation { get; }

    IEnumerable<IFogGroupEditedObject> Objects { get; }
  }
}
