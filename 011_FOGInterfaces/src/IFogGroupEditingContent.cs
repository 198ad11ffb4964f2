/*
 * Enumerates element group editings, finds one by group name, and declares one Save with saving
 * and saved events.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogGroupEditingContent.
  /// </summary>
  public interface IFogGroupEditingContent : IEnumerable<IFogElementGroupEditing>
	{
		IFogElementGroupEditing GetObjectGroup(string groupName);

		void Save();

		event GroupEditingGroupSaved GroupSaved;
		
		event GroupEditingGroupSaving GroupSaving;
	}
}
