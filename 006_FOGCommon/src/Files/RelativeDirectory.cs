/*
 * Pairs an absolute folder path with its path relative to the root of a walk; the root starts with
 * an empty relative path, and Append derives each child from its parent.
 */
using System;
using System.IO;

namespace FOG.Common.Files
{
    public class RelativeDirectory
    {
        #region ctor

        public RelativeDirectory(String absolutePath)
        {
            AbsolutePath = absolutePath;
            RelativePath = String.Empty;
        }

        #endregion

        #region properties

        public String AbsolutePath { get; private set; }

        public String RelativePath { get; set; }

        #endregion

        #region methods

        public RelativeDirectory Append(String directoryName)
        {
            // Example: new RelativeDirectory(C:\src).Append(a).Append(b) gives AbsolutePath
            // C:\src\a\b and RelativePath a\b.
            return new RelativeDirectory(Path.Combine(AbsolutePath, directoryName))
            {
                RelativePath = String.IsNullOrEmpty(RelativePath) ? directoryName : Path.Combine(RelativePath, directoryName)
            };
        }

        #endregion
    }
}
