/*
 * Serializable result entry that adds a result type and a back link to its group on top of the
 * base entry. Two entries are equal only when their base fields and their EntryType both match.
 */
using System.Xml.Serialization;
using System;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    [Serializable]
    [XmlRoot("RESULT_ENTRY", IsNullable = false)]
    public sealed class FOGEpanetResultEntry : FOGBaseResultFileEntry
    {
        public FOGEpanetResultEntry()
        {
            // New entries start with type None until a type is set.
            EntryType = fogEpanetResultType.None;
        }

        [XmlElement("ENTRY_TYPE", Type = typeof(fogEpanetResultType))]
        public fogEpanetResultType EntryType
        {
            get;
            set;
        }

        /// <summary>
        /// Not written to XML, so after deserialization it stays null until AddEntry or a group's
        /// UpdateObjectInternalLinks sets it.
        /// </summary>
        [XmlIgnore()]
        public FOGEpanetResultsEntryGroup ParentGroup
        {
            get;
            set;
        }

        public override int GetHashCode()
        {
            // OR-ing the two hashes keeps equal entries at equal hashes, because Equals compares
            // the same two parts.
            return base.GetHashCode() | EntryType.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is FOGEpanetResultEntry)
            {
                FOGEpanetResultEntry target = (FOGEpanetResultEntry)obj;
                // Any object that is not a FOGEpanetResultEntry, including null, compares unequal.
                return base.Equals(target) && target.EntryType == EntryType;
            }
            else
            {
                return false;
            }
        }
    }
}
