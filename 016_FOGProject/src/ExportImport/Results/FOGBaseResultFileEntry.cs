/*
 * Serializable base for a result entry identified by ParentId and Position. Equality and hashing
 * use only these two, so MainSetIndex, which the XML also leaves out, never affects cache or
 * collection lookups.
 */
using System;
using System.Xml.Serialization;

namespace FOG.Project.ExportImport.Results
{
    [Serializable]
    [XmlRoot("RESULT_ENTRY", IsNullable = false)]
    public abstract class FOGBaseResultFileEntry
    {
        public FOGBaseResultFileEntry()
        {
            MainSetIndex = -1;
            Position = 0;
            ParentId = String.Empty;
        }

        [XmlElement("PARENT_ID", typeof(string))]
        public String ParentId { get; set; }

        [XmlIgnore]
        public int MainSetIndex { get; set; }

        [XmlElement("POSITION", typeof(float))]
        public float Position { get; set; }

        public override int GetHashCode()
        {
            // Combining with OR keeps equal entries at equal hashes, since both parts come from
            // the fields that Equals compares.
            return ParentId.GetHashCode() | Position.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var resultFileEntry = obj as FOGBaseResultFileEntry;
            if (resultFileEntry != null)
            {
                return resultFileEntry.ParentId == ParentId &&
                    resultFileEntry.Position == Position;
            }
            return false;
        }

    }
}
