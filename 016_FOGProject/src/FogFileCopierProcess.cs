using System;
using System.Collections.Generic;
using System.IO;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Copies files to a destination folder as a progress process, one file per step, the progress
    /// counted in bytes. Given a source folder alone it copies the folder's whole tree; given a file
    /// list it copies those files, below the destination at their place relative to the source
    /// folder, or straight into the destination when there is no source folder.
    /// </summary>
    internal sealed class FogFileCopierProcess : BaseFOGProcess
    {
        private readonly DirectoryInfo m_sourceDir;
        private readonly DirectoryInfo m_destinationDir;
        private List<FileInfo> m_fileList;
        private int m_currentFileIndex;

        public FogFileCopierProcess(IFogConfigurationManager fogConfigurationManager, DirectoryInfo sourceDir, DirectoryInfo destinationDir)
            : base(fogConfigurationManager)
        {
            if (sourceDir == null)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_MISSING_SOURCE_FOLDER);
            }
            if (!sourceDir.Exists)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_SOURCE_FOLDER + " '" + sourceDir.FullName + "' " + Common.Properties.Resources.DOESNT_EXIST);
            }
            m_sourceDir = sourceDir;
            m_destinationDir = ValidateDestination(destinationDir);
        }

        public FogFileCopierProcess(IFogConfigurationManager fogConfigurationManager, List<FileInfo> fileList, DirectoryInfo sourceDir, DirectoryInfo destinationDir)
            : base(fogConfigurationManager)
        {
            if (fileList == null)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_MISSING_FILE_LIST);
            }
            m_fileList = fileList;
            m_sourceDir = sourceDir;
            m_destinationDir = ValidateDestination(destinationDir);
        }

        private static DirectoryInfo ValidateDestination(DirectoryInfo destinationDir)
        {
            if (destinationDir == null)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_MISSING_DESTINATION_FOLDER);
            }
            if (!destinationDir.Exists)
            {
                destinationDir.Create();
                destinationDir.Refresh();
            }
            return destinationDir;
        }

        /// <summary>
        /// Lists the files and sets the progress to their total size. Returns -1 when there is
        /// nothing to copy, 0 otherwise.
        /// </summary>
        public override long Started()
        {
            m_progressUI.Message = Common.Properties.Resources.COPYING_FILES;
            if (m_fileList == null)
            {
                m_fileList = new List<FileInfo>();
                m_fileList.AddRange(m_sourceDir.GetFiles("*", SearchOption.AllDirectories));
            }

            long totalSize = 0;
            foreach (FileInfo file in m_fileList)
            {
                totalSize += file.Length;
            }
            m_progressUI.CountSteps = totalSize;
            m_currentFileIndex = 0;

            return m_fileList.Count == 0 ? -1 : 0;
        }

        /// <summary>
        /// Copies the next file and returns its size; -1 when all are copied, -2 on a failure
        /// (reported, and the process ends).
        /// </summary>
        public override long Stepped()
        {
            if (m_aborted || m_errorOccured || m_currentFileIndex >= m_fileList.Count)
            {
                return -1;
            }

            FileInfo file = m_fileList[m_currentFileIndex++];
            try
            {
                m_progressUI.CurrentProgressText = file.Name;
                string destinationPath = GetDestinationPath(file);
                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                file.CopyTo(destinationPath, true);
                return file.Length;
            }
            catch (Exception e)
            {
                m_errorOccured = true;
                new FOGException(Common.Properties.Resources.CANT_COPY_FILE + " '" + file.FullName + "'", e, true);
                return -2;
            }
        }

        private string GetDestinationPath(FileInfo file)
        {
            if (m_sourceDir != null)
            {
                string sourceRoot = m_sourceDir.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                if (file.FullName.StartsWith(sourceRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    return Path.Combine(m_destinationDir.FullName, file.FullName.Substring(sourceRoot.Length + 1));
                }
            }
            return Path.Combine(m_destinationDir.FullName, file.Name);
        }
    }
}
