/*
 * Keeps the path of the 2D workspace directory. The path starts as a 2D_Model folder inside the
 * project directory, for example C:\Proj\2D_Model, which the constructor creates if needed.
 */
using System.IO;
using FOG.Common;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D
{
    internal class Workspace2DManager
    {
        private const string DEFAULT_FOLDER_NAME = "2D_Model";
        private string m_completePath;

        /// <summary>
        /// A path to a directory that does not exist is ignored, and the current path is kept.
        /// </summary>
        internal void SetCompletePath(string value)
        {
            if (FileSystemContext.Default.DirectoryExists(value))
            {
                m_completePath = value;
            }
        }

        internal string GetCompletePath()
        {
            return m_completePath;
        }

        /// <summary>
        /// Creates the directory if needed and switches to it only if it then exists. Otherwise it
        /// returns false and the old path stays.
        /// </summary>
        internal bool SwitchOrCreate(string path)
        {
            FileSystemContext.Default.CreateDirectoryIfNecessary(path);
            if (FileSystemContext.Default.DirectoryExists(path))
            {
                m_completePath = path;
                return true;
            }
            return false;
        }

        internal Workspace2DManager(IFogStructure structure)
        {
            m_completePath = Path.Combine(structure.Project.ProjectPath, DEFAULT_FOLDER_NAME);
            FileSystemContext.Default.CreateDirectoryIfNecessary(m_completePath);
        }
    }
}
