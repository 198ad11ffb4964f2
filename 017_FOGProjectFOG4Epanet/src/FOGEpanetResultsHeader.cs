/*
 * Describes the layout of an Epanet binary result file: how many header bytes to skip, and an
 * ordered list of entry groups that can be looked up by name. The list and the name map must stay
 * in step, so groups go in through AddGroup or the Groups setter, both of which update the map.
 * The header is saved and loaded as XML. After loading, UpdateObjectInternalLinks rebuilds the map
 * and each entry's ParentGroup and MainSetIndex. The helper lookups forward to the named group,
 * and GetGroupNameByType maps a result type to the group that holds it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    [Serializable]
    [XmlRoot("RESULT_HEADER", IsNullable = false)]
    public sealed class FOGEpanetResultsHeader : FogResultsHeader
    {
        public const string LINK_GROUP = "Links";
        public const string NODE_GROUP = "Nodes";
        private List<FOGEpanetResultsEntryGroup> m_groups = new List<FOGEpanetResultsEntryGroup>();
        /// <summary>
        /// Name-to-group index kept alongside m_groups; UpdateObjectInternalLinks rebuilds it.
        /// </summary>
        private readonly Dictionary<string, FOGEpanetResultsEntryGroup> m_groupsByName = 
            new Dictionary<string, FOGEpanetResultsEntryGroup>();


        public FOGEpanetResultsHeader()
        {
            HeaderLength = 0;
        }

        public void AddGroup(FOGEpanetResultsEntryGroup group)
        {
            // A second group with the same name throws ArgumentException and leaves both
            // collections unchanged.
            if (m_groupsByName.ContainsKey(group.GroupName))
            {
                throw new ArgumentException(Resources.GROUP_WITH_THE_NAME_EXISTS);
            }

            m_groupsByName.Add(group.GroupName, group);
            m_groups.Add(group);
        }

        public List<FOGEpanetResultsEntryGroup> Groups
        {
            get
            {
                return m_groups;
            }
            set
            {
                // Replacing the list rebuilds the name map and relinks every entry; a null list
                // throws when the rebuild iterates over it.
                m_groups = value;
                UpdateObjectInternalLinks();
            }
        }

        public void UpdateObjectInternalLinks()
        {
            // Clearing first lets this run more than once, but duplicate group names within
            // m_groups still make Add throw ArgumentException.
            m_groupsByName.Clear();
            foreach (FOGEpanetResultsEntryGroup group in m_groups)
            {
                group.UpdateObjectInternalLinks();
                m_groupsByName.Add(group.GroupName, group);
            }
        }

        public FOGEpanetResultsEntryGroup this[string groupName]
        {
            get
            {
                // An unknown name throws KeyNotFoundException.
                return m_groupsByName[groupName];
            }
        }

        /// <summary>
        /// If no group has groupName, this returns an empty collection, whereas the two lookups
        /// below return null.
        /// </summary>
        internal FOGEpanetResultEntriesCollection GetEntries(string[] ids, fogEpanetResultType entryType, string groupName)
        {
            for (int index = 0; index < Groups.Count; index++)
            {
                if (groupName == Groups[index].GroupName)
                {
                    return Groups[index].GetEntries(ids, entryType);
                }
            }
            return new FOGEpanetResultEntriesCollection();
        }

        internal FOGEpanetResultEntriesCollection GetEntries(string id, fogEpanetResultType[] entryTypes, string groupName)
        {
            for (int index = 0; index < Groups.Count; index++)
            {
                if (groupName == Groups[index].GroupName)
                {
                    return Groups[index].GetEntries(id, entryTypes);
                }
            }
            return null;
        }

        internal string[] GetEntryIds(fogEpanetResultType entryType, string groupName)
        {
            for (int index = 0; index < Groups.Count; index++)
            {
                if (groupName == Groups[index].GroupName)
                {
                    return Groups[index].GetEntryIds(entryType);
                }
            }
            return null;
        }

        /// <summary>
        /// The number of bytes before the first result float; the readers add it to every offset.
        /// Defaults to 0.
        /// </summary>
        public int HeaderLength { get; set; }

        public static string GetGroupNameByType(fogEpanetResultType type)
        {
            // Only these four node types map to the node group; others, such as
            // NodeExceedingDemand and NodeResidualPressure, fall through.
            if (type == fogEpanetResultType.NodeDemand ||
                type == fogEpanetResultType.NodePressure ||
                type == fogEpanetResultType.NodeQuality ||
                type == fogEpanetResultType.NodeTotalHead)
            {
                return NODE_GROUP;
            }
            if (type == fogEpanetResultType.LinkFlow ||
                type == fogEpanetResultType.LinkFrictionFactor ||
                type == fogEpanetResultType.LinkQuality ||
                type == fogEpanetResultType.LinkReactionRate ||
                type == fogEpanetResultType.LinkSetting ||
                type == fogEpanetResultType.LinkStatus ||
                type == fogEpanetResultType.LinkUnitHeadloss ||
                type == fogEpanetResultType.LinkVelocity)
            {
                return LINK_GROUP;
            }
            // Types found in neither list get string.Empty.
            return string.Empty;
        }

        public void Serialize(string fileName)
        {
            // ParentGroup is left out of the XML because of its XmlIgnore attribute.
            XmlSerializer serializer = new XmlSerializer(typeof(FOGEpanetResultsHeader));

            // StreamWriter overwrites an existing file.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, this);
                writer.Close();
            }
        }

        public static FOGEpanetResultsHeader Deserialize(string fileName)
        {
            FOGEpanetResultsHeader header = null;
            XmlSerializer serializer = new XmlSerializer(typeof(FOGEpanetResultsHeader));
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are rejected and no resolver is set, so external references in the file are not
            // fetched.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;

            using (StreamReader reader = new StreamReader(fileName))
            using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
            {
                header = (FOGEpanetResultsHeader)serializer.Deserialize(xmlReader);
                // Rebuilds the group name map and each entry's ParentGroup and MainSetIndex after
                // loading.
                header.UpdateObjectInternalLinks();
                reader.Close();
            }
            return header;
        }
    }
}
