using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Group editing of the elements that allow it, saved in one edit operation.
    /// </summary>
    public interface IFogGroupEditingContext : IEnumerable<IFogElementGroupEditing>
    {
        /// <summary>
        /// Finds the group editing entry by its name; null when there is none.
        /// </summary>
        IFogElementGroupEditing GetObjectGroup(string groupName);

        void Save();
    }
}
