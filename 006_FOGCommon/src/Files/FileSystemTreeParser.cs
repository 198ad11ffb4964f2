/*
 * Builds a folder tree rooted at basePath by adding each subpath in turn; for example, a/b and a\c
 * give a root with child a, which holds b and c.
 */
using System;

namespace FOG.Common.Files
{
    public class FileSystemTreeParser
    {
        public FileSystemTreeNode Parse(String basePath, params String[] subpaths)
        {
            var rootNode = new FileSystemTreeNode {Path = basePath};
            foreach (var subpath in subpaths)
            {
                rootNode.AddSubPath(subpath);
            }

            return rootNode;
        }
    }
}
