using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Implementation of <see cref="IFOGObjectNameSelection"/>, grouping names by
    /// their binded <see cref="IFOGObjectNameGroup"/>
    /// </summary>
    [DebuggerDisplay("Group count: {m_namesByGroup.Count}")]
    public class FOGObjectNameSelection : IFOGObjectNameSelection
    {
        /// <summary>
        /// Structure to index names by groups.
        /// </summary>
        private readonly Dictionary<string, IFOGGroupObjectNamesList> m_namesByGroup = new Dictionary<string, IFOGGroupObjectNamesList>();
        
        /// <summary>
        /// List of all group names in the selection.
        /// </summary>
        private readonly List<string> m_groupNames = new List<string>();

        #region IFOGObjectNameSelection Members

        /// <summary>
        /// Number of names in the selection.
        /// </summary>
        public int Count
        {
            // Counts every name in every group; the sum walks all groups on each call, so the cost
            // grows with the number of groups.
            get { return m_groupNames.Sum(groupName => m_namesByGroup[groupName].Count); }
        }

        /// <summary>
        /// Adds the <param name="name"></param> into the selection.
        /// </summary>
        /// <param name="name">Object name to insert</param>
        public void Add(IFOGObjectName name)
        {
            // Groups are keyed by the parent group's name, so two group objects with the same name
            // share one list.
            if (! m_namesByGroup.TryGetValue(name.ParentGroup.GroupName, out IFOGGroupObjectNamesList nameList))
            {
                // A group's list is created on its first name; the group name is also appended to
                // keep GroupNames in first-seen order.
                nameList = new FogGroupObjectNamesList();
                m_namesByGroup.Add(name.ParentGroup.GroupName, nameList);
                m_groupNames.Add(name.ParentGroup.GroupName);
            }
            // Duplicates are handled by the group's name list, not here; the selection itself
            // never checks whether the name is already present.
            nameList.Add(name);
        }

        /// <summary>
        /// Adds the given <param name="names"></param> into the selection.
        /// </summary>
        /// <param name="names">Collection of object names to insert</param>
        public void Add(ICollection<IFOGObjectName> names)
        {
            foreach (IFOGObjectName name in names)
                Add(name);
        }

        /// <summary>
        /// Adds the given <param name="names"></param> into the selection.
        /// </summary>
        /// <param name="names">Collection of object names to insert</param>
        public void Add(IFOGGroupObjectNamesList names)
        {
            foreach (IFOGObjectName name in names)
                Add(name);
        }

        /// <summary>
        /// Returns a value indicating whether the selection contains the given <param name="name"></param>.
        /// </summary>
        /// <param name="name">Object name to check</param>
        public bool Contains(IFOGObjectName name)
        {
            // An unknown group means the name cannot be present, so false is returned without
            // building a list.
            if (! m_namesByGroup.TryGetValue(name.ParentGroup.GroupName, out IFOGGroupObjectNamesList nameList))
                return false;

            return nameList.Contains(name);
        }

        /// <summary>
        /// Gets an object name list containing all items of the given
        /// group from the selection.
        /// </summary>
        /// <param name="groupName">Name of existing group in the selection.</param>
        /// <returns>Name list by group <paramref name="groupName"/>, or null
        /// if group doesn't exist in the selection.</returns>
        public IFOGGroupObjectNamesList GetAllFromGroup(string groupName)
        {
            // Returns the internal list itself, so changes a caller makes to it show up in this
            // selection and in Count.
            if (! m_namesByGroup.TryGetValue(groupName, out IFOGGroupObjectNamesList nameList))
                return null;

            return nameList;
        }

        /// <summary>
        /// Gets an object name the given
        /// objectid from the given
        /// group from the selection.
        /// </summary>
        /// <param name="groupName">Name of existing group in the selection.</param>
        /// <param name="oid">Name object OID</param>
        /// <returns>Desired name, or null, if group or name with the given oid
        /// doesn't exist in the selection.</returns>
        public IFOGObjectName Get(int oid, string groupName)
        {
            if (!m_namesByGroup.TryGetValue(groupName, out IFOGGroupObjectNamesList nameList))
                return null;

            return nameList.Get(oid);
        }

        /// <summary>
        /// Gets an object name the given
        /// id from the given
        /// group from the selection.
        /// </summary>
        /// <param name="groupName">Name of existing group in the selection.</param>
        /// <param name="id">Name object Id</param>
        /// <returns>Desired name, or null, if group or name with the given oid
        /// doesn't exist in the selection.</returns>
        public IFOGObjectName Get(string id, string groupName)
        {
            if (!m_namesByGroup.TryGetValue(groupName, out IFOGGroupObjectNamesList nameList))
                return null;

            return nameList.Get(id);
        }

        /// <summary>
        /// Gets the list of all names groups included into the selection.
        /// </summary>
        public IList<string> GroupNames
        {
            // Exposes the internal list directly; adding or removing group names through it breaks
            // the pairing with the dictionary and can make Count throw.
            get { return m_groupNames; }
        }

        /// <summary>
        /// Include all item names of the given selection into this selection.
        /// </summary>
        /// <param name="otherSelection">Object name selection to insert</param>
        public void Include(IFOGObjectNameSelection otherSelection)
        {
            // A null selection is ignored instead of throwing.
            if (otherSelection != null)
                foreach (string groupName in otherSelection.GroupNames)
                {
                    // Each name goes through Add so its own parent group decides where it lands,
                    // whichever group it was read from.
                    IFOGGroupObjectNamesList namesToInclude = otherSelection.GetAllFromGroup(groupName);
                    foreach (IFOGObjectName name in namesToInclude)
                        Add(name);
                }
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        public void Clear()
        {
            // Both structures are cleared together because Count and GroupNames rely on every
            // group name having a dictionary entry.
            m_namesByGroup.Clear();
            m_groupNames.Clear();
        }

        #endregion
    }
}
