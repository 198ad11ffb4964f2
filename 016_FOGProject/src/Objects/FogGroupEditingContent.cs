/*
 * Keeps one group-editing description for each structure element that allows group editing, keyed
 * case-insensitively by the element's internal name. Initialize fills the map, GetObjectGroup
 * looks entries up, and Save writes every group inside a single workspace edit operation.
 * GroupSaving and GroupSaved fire around each group's save.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Objects
{
	internal sealed class FogGroupEditingContent : IFogGroupEditingContent
	{
		public event GroupEditingGroupSaved GroupSaved;
		public event GroupEditingGroupSaving GroupSaving;
		private readonly Dictionary<string, IFogElementGroupEditing> m_groupDescriptions = new Dictionary<string, IFogElementGroupEditing>(System.StringComparer.InvariantCultureIgnoreCase);
		private readonly IFogStructure m_structure;

		public FogGroupEditingContent(IFogStructure structure)
		{
			m_structure = structure;
		}

		/// <summary>
		/// Set this before Initialize, because each group copies the factory only when it is
		/// created.
		/// </summary>
		public IFogGroupEditedObjectFactory EditedObjectFactory
        {
			get;
			set;
		}

		public void Initialize()
		{
			foreach (IFogElement element in m_structure.Elements)
			{
				if (element.IsAllowGroupEditing)
				{
					// Dictionary.Add throws on a key that is already present. Two elements whose
					// names differ only by case, or a second call to Initialize, will therefore
					// fail.
					m_groupDescriptions.Add(element.InternalName, new FogElementGroupEditing(element) 
                    { 
                        EditedObjectFactory = EditedObjectFactory
                    });
				}
			}
		}

		public IFogElementGroupEditing GetObjectGroup(string groupName)
		{
			IFogElementGroupEditing retValue = null;
			// A null or empty name, or an unknown name, returns null.
			if (!string.IsNullOrEmpty(groupName))
			{
				m_groupDescriptions.TryGetValue(groupName, out retValue);
			}
			return retValue;
		}

		public void Save()
		{
			FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(m_structure.Workspace);
			operation.StartEditing();
			try
			{
				// If any group throws, the whole edit is aborted and the exception is rethrown, so
				// no group's changes are committed.
				DoSave();
				operation.StopEditing(FOG.Common.Properties.Resources.GROUP_EDITING_OPERATION);
			}
			catch (System.Exception)
			{
				operation.AbortEditing();
				throw;
			}
		}

		private void DoSave()
		{
			foreach (IFogElementGroupEditing group in m_groupDescriptions.Values)
			{
				// For each group the order is the GroupSaving event, then Save, then the
				// GroupSaved event.
				OnGroupSaving(group);
				group.Save();
				OnGroupSaved(group);
			}
		}

		private void OnGroupSaved(IFogElementGroupEditing objectGroupEditingDescription)
		{
			// Copying the event to a local keeps a handler that unsubscribes between the null
			// check and the call from causing a null invocation.
			GroupEditingGroupSaved copy = GroupSaved;
			if (copy != null)
				copy(objectGroupEditingDescription);
		}

		private void OnGroupSaving(IFogElementGroupEditing objectGroupEditingDescription)
		{
			GroupEditingGroupSaving copy = GroupSaving;
			if (copy != null)
				copy(objectGroupEditingDescription);
		}

		#region IEnumerable<IFogElementGroupEditing> Members
		public IEnumerator<IFogElementGroupEditing> GetEnumerator()
		{
			return m_groupDescriptions.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
