/*
 * Builds an in-memory tree of folder paths in which each node holds its full path and its children
 * keyed by folder name. AddSubPath walks down from a node, reusing existing children and creating
 * missing ones, so repeated or overlapping subpaths merge into one branch.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FOG.Common.Files
{
    public class FileSystemTreeNode
    {
        #region fields

        private readonly IDictionary<String, FileSystemTreeNode> m_nodes = new Dictionary<String, FileSystemTreeNode>();

        private static readonly Char[] PATH_SEPARATORS = new[] { '/', '\\' };

        #endregion

        #region properties

        public String Path { get; set; }

        public IEnumerable<FileSystemTreeNode> Children
        {
            get { return m_nodes.Values; }
        }

        #endregion

        #region methods

        public void AddSubPath(String subpath)
        {
            // Both slash kinds separate segments and empty segments are dropped, so a/b, \a\b\ and
            // a//b give the same chain, and an empty subpath adds nothing. Keys compare
            // case-sensitively, so Data and data become separate children.
            var splittedPath = subpath.Split(PATH_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
            var curNode = this;
            foreach (var subfolderName in splittedPath)
            {
                FileSystemTreeNode subfolderNode;
                if (!curNode.m_nodes.TryGetValue(subfolderName, out subfolderNode))
                {
                    // Example: under a node whose Path is C:\base, the segment a gets the Path
                    // C:\base\a.
                    subfolderNode = new FileSystemTreeNode { Path = System.IO.Path.Combine(curNode.Path, subfolderName) };
                    curNode.m_nodes[subfolderName] = subfolderNode;
                }
                curNode = subfolderNode;
            }
        }

        #endregion
    }
}
