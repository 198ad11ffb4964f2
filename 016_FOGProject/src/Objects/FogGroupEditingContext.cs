/*
 * Collects per-element editing state for every structure element that allows group editing, and
 * saves all of it in one workspace edit operation. Set EditedObjectFactory before calling
 * Initialize, because the factory is copied into each element entry at that point. Entries are
 * looked up by internal name, ignoring case. Each group's save sits between the element's OnSaving
 * and OnSaved notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Objects
{
  public sealed class FogGroupEditingContext : IFogGroupEditingContext, IEnumerable<IFogElementGroupEditing>
  {
    private readonly IFogStructure m_structure;

    public FogGroupEditingContext(IFogStructure structure)
    {
      m_structure = structure;
    }

    private readonly Dictionary<string, IFogElementGroupEditing> m_groupDescriptions =
      new Dictionary<string, IFogElementGroupEditing>(StringComparer.InvariantCultureIgnoreCase);

    public IFogGroupEditedObjectFactory EditedObjectFactory { get; set; }

    public void Initialize()
    {
      foreach (IFogElement element in m_structure.Elements)
      {
        if (element.IsAllowGroupEditing)
        {
          // Dictionary.Add throws on a repeated key. A second Initialize call, or two elements
          // whose names differ only in case, raises an ArgumentException.
          m_groupDescriptions.Add(element.InternalName,
            new FogElementGroupEditing(element) {EditedObjectFactory = EditedObjectFactory});
        }
      }
    }

    public IFogElementGroupEditing GetObjectGroup(string groupName)
    {
      IFogElementGroupEditing result = null;
      // A null, empty or unknown name returns null.
      if (!string.IsNullOrEmpty(groupName))
      {
        m_groupDescriptions.TryGetValue(groupName, out result);
      }
      return result;
    }

    public void Save()
    {
      // All groups share one edit operation. If any group's save or notification throws, the whole
      // operation is aborted and the exception is rethrown.
      FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(m_structure.Workspace);
      operation.StartEditing();
      try
      {
        DoSave();
        operation.StopEditing(Resources.GROUP_EDITING_OPERATION);
      }
      catch (Exception)
      {
        operation.AbortEditing();
        throw;
      }
    }

    private void DoSave()
    {
      foreach (IFogElementGroupEditing objectGroupEditingDescription in m_groupDescriptions.Values)
      {
        DoSave(objectGroupEditingDescription);
      }
    }

    /// <summary>
    /// The hooks run in a fixed order around the group's own Save: OnSaving, then Save, then
    /// OnSaved.
    /// </summary>
    private void DoSave(IFogElementGroupEditing objectGroupEditingDescription)
    {
      OnGroupSaving(objectGroupEditingDescription);
      objectGroupEditingDescription.Save();
      OnGroupSaved(objectGroupEditingDescription);
    }

    private void OnGroupSaved(IFogElementGroupEditing groupDescription)
    {
      if (groupDescription == null)
      {
        throw new ArgumentNullException("groupDescription");
      }
      groupDescription.Element.FogObjectGroup.GroupEditing.OnSaved(groupDescription);
    }

    private void OnGroupSaving(IFogElementGroupEditing groupDescription)
    {
      if (groupDescription == null)
      {
        throw new ArgumentNullException("groupDescription");
      }
      groupDescription.Element.FogObjectGroup.GroupEditing.OnSaving(groupDescription);
    }

    public IEnumerator<IFogElementGroupEditing> GetEnumerator()
    {
      return m_groupDescriptions.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
