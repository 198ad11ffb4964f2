/*
 * Holds one longitudinal section record and tracks whether it must be written back.
 * FOGLongitudinalSectionObject is the parsed form of the section's path: an ordered list of
 * manholes with the pipes between them. FOGLongitudinalSection keeps that path as one delimited
 * string in m_content, and SectionContent converts between the string and a freshly built object
 * on every read and write. Setters raise the private updated flag only when a value really
 * changes, and IsAdded, IsDeleted and IsUpdated together decide IsModified. Equality and hashing
 * rest on ID alone.
 */
using System;
using System.Collections.Generic;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;

namespace FOG.Project
{
    /// <summary>
    /// Path of a section as parallel lists: ConvertToString pairs pipe i with manhole i and expects
    /// one more manhole than pipes, the last manhole closing the path.
    /// </summary>
    internal class FOGLongitudinalSectionObject : IFOGLongitudinalSectionContent
    {
        public FOGLongitudinalSectionObject()
        {
            Manholes = new List<string>();
            Pipes = new List<string>();
        }

        public IList<string> Manholes
        {
            get;
            set;
        }

        public IList<string> Pipes
        {
            get;
            set;
        }
    }

    internal sealed class FOGLongitudinalSection : IFOGLongitudinalSection
    {
        /// <summary>
        /// Delimiter between names in m_content; a manhole or pipe name containing this text would
        /// split into extra pieces when parsed back and shift the manhole/pipe pairing.
        /// </summary>
        private const string Separator = "{|}";

        private bool m_isUpdated = false;  // for reduce write quantity

        private int m_oid;
        private string m_name;
        private double m_start;
        private string m_backgroundSectionGUID;
        private double m_backgroundStart;
        private double m_backgroundBase;
        private string m_content;
        private bool m_showReferenceHeight;
        private double m_referenceHeight;

        /// <summary>
        /// A new section gets OID -1 and a fresh GUID as its ID; IsAdded starts false, so the
        /// caller sets it for the new item to count as modified.
        /// </summary>
        public FOGLongitudinalSection()
            : this(-1, CommonUtils.CreateGUID())
        {
        }

        public FOGLongitudinalSection(int oid, string guid) 
        {
            this.m_oid = oid;
            this.ID = guid;
            this.IsAdded = false;
        }

        #region IFOGLongitudinalSection Members

        public bool IsModified
        {
            get 
            {
                return IsAdded || IsUpdated || IsDeleted;
            }
        }

        public bool IsUpdated
        {
            get
            {
                // An added or deleted item never reports as updated, so a newly added item that is
                // then edited still counts only as added; the flag itself is kept and shows again
                // if IsAdded and IsDeleted are both cleared.
                return !IsDeleted && !IsAdded && m_isUpdated;
            }
            set
            {
                this.m_isUpdated = value;
            }
        }

        public bool IsAdded
        {
            get;
            set;
        }

        public bool IsDeleted
        {
            get;
            set;
        }

        public string ID
        {
            get;
            private set;
        }

        public int OID
        {
            get
            {
                return m_oid;
            }
            set
            {
                // Setters compare before assigning, so writing back the current value leaves the
                // updated flag untouched; every property setter below follows the same pattern.
                if (m_oid != value)
                {
                    m_oid = value;
                    m_isUpdated = true;
                }
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (m_name != value)
                {
                    m_name = value;
                    m_isUpdated = true;
                }
            }
        }

        public double Start
        {
            get
            {
                return m_start;
            }
            set
            {
                if (m_start != value)
                {
                    m_start = value;
                    m_isUpdated = true;
                }
            }
        }

        public string BackgroundSectionID
        {
            get
            {
                return m_backgroundSectionGUID;
            }
            set
            {
                if (m_backgroundSectionGUID != value)
                {
                    m_backgroundSectionGUID = value;
                    m_isUpdated = true;
                }
            }
        }

        public double BackgroundStart
        {
            get
            {
                return m_backgroundStart;
            }
            set
            {
                if (m_backgroundStart != value)
                {
                    m_backgroundStart = value;
                    m_isUpdated = true;
                }
            }
        }

        public double BackgroundBase
        {
            get
            {
                return m_backgroundBase;
            }
            set
            {
                if (m_backgroundBase != value)
                {
                    m_backgroundBase = value;
                    m_isUpdated = true;
                }
            }
        }

        public string Content
        {
            get
            {
                return m_content;
            }
            set
            {
                if (m_content != value)
                {
                    m_content = value;
                    m_isUpdated = true;
                }
            }
        }

        public bool ShowReferenceHeight
        {
            get
            {
                return m_showReferenceHeight;
            }
            set
            {
                if (m_showReferenceHeight != value)
                {
                    m_showReferenceHeight = value;
                    m_isUpdated = true;
                }
            }
        }

        public double ReferenceHeight
        {
            get
            {
                return m_referenceHeight;
            }
            set
            {
                if (m_referenceHeight != value)
                {
                    m_referenceHeight = value;
                    m_isUpdated = true;
                }
            }
        }

        /// <summary>
        /// Each read parses m_content into a new object, so editing the returned lists changes
        /// nothing until the object is assigned back; assigning serialises it and compares the
        /// text, so an equal path does not mark the item updated.
        /// </summary>
        public IFOGLongitudinalSectionContent SectionContent
        {
            get
            {
                return ConvertToSectionObject(m_content);
            }
            set
            {
                string str = ConvertToString(value);
                if (m_content != str)
                {
                    m_content = str;
                    m_isUpdated = true;
                }
            }
        }

        /// <summary>
        /// Builds manhole, pipe, manhole ... text ending with the last manhole: Manholes A, B, C
        /// with Pipes p, q gives "A{|}p{|}B{|}q{|}C". Null content or fewer than two manholes
        /// yields an empty string. If Pipes holds fewer than Manholes.Count - 1 entries, the
        /// indexer throws and the catch returns whatever text was built so far.
        /// </summary>
        private string ConvertToString(IFOGLongitudinalSectionContent content)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                if (content != null && content.Manholes.Count > 1)
                {
                    for (int i = 0; i < content.Manholes.Count - 1; i++)
                    {
                        sb.Append(content.Manholes[i]).Append(Separator);
                        sb.Append(content.Pipes[i]).Append(Separator);
                    }

                    // last manhole
                    sb.Append(content.Manholes[content.Manholes.Count - 1]);
                }
            }
            catch (Exception)
            {
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses text produced by ConvertToString back into lists; null or empty text gives an
        /// object whose lists are both empty.
        /// </summary>
        private IFOGLongitudinalSectionContent ConvertToSectionObject(string str)
        {
            IFOGLongitudinalSectionContent content = new FOGLongitudinalSectionObject();
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    string seperator = Separator;
                    // Empty pieces are removed, so an empty name drops out and every later piece
                    // shifts to the other list.
                    string[] splittedFindStr = str.Split(new string[] { seperator }, StringSplitOptions.RemoveEmptyEntries);
                    // Pieces alternate manhole, pipe and end on a manhole: "A{|}p{|}B{|}q{|}C" has
                    // 5 pieces, count is (5-1)/2 = 2, giving manholes A, B and pipes p, q before C
                    // is added last. With 4 pieces count is 1 and the fourth piece is never read.
                    int count = (splittedFindStr.Length - 1) / 2;
                    for (int i = 0; i < count; i++)
                    {
                        content.Manholes.Add(splittedFindStr[i * 2]);
                        content.Pipes.Add(splittedFindStr[i * 2 + 1]);
                    }
                    // last manhole
                    content.Manholes.Add(splittedFindStr[count * 2]);
                }
            }
            catch (Exception)
            {
            }
            // Text made only of separators leaves no pieces, so count is 0, reading index 0
            // throws, and the catch returns the object with both lists still empty.
            return content;
        }

        #endregion

        /// <summary>
        /// Any IFOGLongitudinalSection implementation with the same ID compares equal, whatever its
        /// OID, name or content.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is IFOGLongitudinalSection)))
            {
                return false;
            }

            return this.ID == ((IFOGLongitudinalSection)obj).ID;
        }

        /// <summary>
        /// Hashes the same ID that Equals compares, so hash-based collections stay consistent; a
        /// null ID hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return ID == null ? 0 : ID.GetHashCode();
        }

        /// <summary>
        /// Returns the name as stored, which may be null.
        /// </summary>
        public override string ToString()
        {
            return m_name;
        }
    }
}
