/*
 * Splits a separator-delimited path one part at a time. Assign PathString, then call GetNextPart
 * until HasNextPart is false; GetTail returns what has not been consumed yet. Each call shortens
 * the stored string, so assigning PathString again restarts the iteration.
 */
using System;

namespace FOG.Common.Utilities
{
    public class NamesPathIterator
    {
        private string m_pathString;
        private readonly string m_separator;

        public NamesPathIterator(string separator)
        {
            if (String.IsNullOrEmpty(separator))
            {
                throw new ArgumentException("Separator can't be null or empty string");
            }
            m_separator = separator;
        }

        public string PathString
        {
            set { m_pathString = value; }
        }

        public string GetNextPart()
        {
            if (m_pathString == null) return null;

            // With separator / and path a/b, the first call returns a and keeps b, the second
            // returns b and clears the path, and a third returns null.
            int idx = m_pathString.IndexOf(m_separator);

            string result;
            if (idx >= 0)
            {
                result = m_pathString.Substring(0, idx);
                m_pathString = m_pathString.Substring(idx + m_separator.Length);
            }
            else
            {
                result = m_pathString;
                m_pathString = null;
            }

            return result;
        }

        public bool HasNextPart()
        {
            // An empty remainder counts as finished, so for a/ the trailing empty part is not
            // reported here even though GetNextPart would still return it.
            return !String.IsNullOrEmpty(m_pathString);
        }

        public string GetTail()
        {
            return m_pathString;
        }
    }
}
