/*
 * Makes a verified zip backup of a project folder. DoBackup copies the filtered folder content
 * into a temporary folder, zips it to a unique timestamped file next to the project, then unpacks
 * that archive into a second temporary folder and compares it with the source. Both temporary
 * folders are deleted whatever the outcome. BackupFilesFilter must be set before any backup, since
 * the copy and the validation both read it. The copier, zip compressor, decompressor and validator
 * come from virtual factory methods, so a subclass can supply other implementations.
 */
using System;
using System.IO;
using System.Threading;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Files;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update.Backup
{
    public abstract class CalveNiaBackupStrategy
    {
        private const string BACKUP_EXTENSION = ".bak";
        /// <summary>
        /// The name is the project folder name, an underscore, fourteen digits of local time (year,
        /// month, day, hour, minute, second) and .bak; a folder named Demo gives Demo_ followed by
        /// those digits and .bak.
        /// </summary>
        protected const string BACKUP_FILE_TEMPLATE = "{0}_{1:yyyy}{1:MM}{1:dd}{1:HH}{1:mm}{1:ss}.bak"; 

        /// <summary>
        /// The copy and the validation both use this filter, so the archive is checked only against
        /// the files and folders it was meant to hold.
        /// </summary>
        public CalveNiaFileFilter BackupFilesFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the full path of the new archive. A null or empty path and an unset filter throw
        /// before the try block, so those errors are not wrapped as FogValidationException.
        /// </summary>
        protected string DoBackup(string projectPath, IFogProgressBar progressBar)
        {
            if (string.IsNullOrEmpty(projectPath))
            {
                throw new ArgumentNullException("projectPath");
            }
            if (BackupFilesFilter == null)
            {
                throw new InvalidOperationException("BackupFilesFilter is not initialized");
            }
            // A GUID-named folder under the system temp path keeps concurrent backups from sharing
            // a staging area.
            string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                // The progress bar is split into three shares, one each for copy, compression and
                // validation, taken in that order.
                progressBar.PrepareSimpleTaskSharing(3);
                //First - copy to temp folder
                using (var progressBarToCopy = progressBar.CreateShareCoverer())
                {
                    var directoryCopier = CreateDirectoryContentCopier(projectPath, tempPath, progressBarToCopy);
                    directoryCopier.Copy();
                }
                //After - compress to backup path
                string backupProjectPath = ConstructUniqueBackupProjectPath(projectPath);
                using (var progressBarToCompress = progressBar.CreateShareCoverer())
                {
                    var zipCompressor = CreateZipCompressor(progressBarToCompress);
                    zipCompressor.CompressTo(tempPath, backupProjectPath);
                }
                //If some errors with validation appeared - throw
                using (var validationProgressBar = progressBar.CreateShareCoverer())
                {
                    // If validation throws, the archive already written at backupProjectPath is
                    // left on disk; only the temporary folders are removed.
                    ValidateCompressedDirectory(backupProjectPath, projectPath,
                                                  validationProgressBar);
                }
                return backupProjectPath;
            }
            catch (Exception ex)
            {
                // Every failure in copying, naming, compressing or validating reaches the caller
                // as a FogValidationException that keeps the original message and inner exception.
                throw new FogValidationException(ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure, so the staging copy never outlives the call.
                if (FileSystemContext.Default.DirectoryExists(tempPath))
                {
                    FileSystemContext.Default.DeleteDirectory(tempPath, true);
                }
            }
        }

        /// <summary>
        /// The copier and the validator take the same two filters from BackupFilesFilter.
        /// </summary>
        protected virtual IDirectoryContentCopier CreateDirectoryContentCopier(string sourcePath, string targetPath,
                                                                               IFogProgressBar progressBar)
        {
            var directoryContentCopier = new DirectoryContentCopier()
            {
                FileFilter = BackupFilesFilter.GetFilePathFilter(),
                RelativeDirectoryFilter = BackupFilesFilter.GetRelativeDirectoryPathFilter(),
                ProgressBar = progressBar,
                SourceDirectory = sourcePath,
                TargetDirectory = targetPath
            };
            return directoryContentCopier;
        }

        protected virtual IZipFileCompressor CreateZipCompressor(IFogProgressBar progressBar)
        {
            return new IonicZipFileCompressor
            {
                ProgressBar = progressBar
            };
        }

        /// <summary>
        /// Picks a backup path in the project's parent folder that is neither an existing file nor
        /// an existing directory.
        /// </summary>
        private string ConstructUniqueBackupProjectPath(string projectPath)
        {
            string projectDirectory = Path.GetDirectoryName(projectPath);
            // Path.GetDirectoryName gives null for a root path, so a project at a drive root is
            // refused.
            if (projectDirectory == null)
            {
                throw new ArgumentOutOfRangeException("Model is located in disk root - not allowed", "progressPath");
            }
            string projectName = Path.GetFileName(projectPath);
            DateTime baseTime = DateTime.Now;
            const int maxRetryCount = 100;
            for (int retryCount = 0; retryCount < maxRetryCount; retryCount++)
            {
                // Try 0 uses the current time and try n adds n seconds, so a taken name moves one
                // second later each time; after 100 taken names, with a one-second pause after
                // each, the method throws.
                DateTime resultTime = retryCount == 0 ? baseTime : baseTime.AddSeconds(retryCount);
                string backupProjectFileName = string.Format(BACKUP_FILE_TEMPLATE, projectName, resultTime);
                string backupProjectPath = Path.Combine(projectDirectory, backupProjectFileName);

                if (!FileSystemContext.Default.DirectoryExists(backupProjectPath)
                    && !FileSystemContext.Default.FileExists(backupProjectPath))
                {
                    return backupProjectPath;
                }
                Thread.Sleep(1000);
            }
            throw new Exception("Can't find vacate path for a backup");
        }

        /// <summary>
        /// The archive is unpacked into a new GUID-named temp folder, compared with the source
        /// using the backup filters, and the folder is deleted in finally even when the comparison
        /// throws.
        /// </summary>
        protected void ValidateCompressedDirectory(string compressedFilePath, string sourceDirectoryPath, IFogProgressBar progressBar)
        {
            string decompressedDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                FileSystemContext.Default.CreateDirectoryIfNecessary(decompressedDirectory);
                var decompressor = CreateZipDecompressor();
                decompressor.Uncompress(compressedFilePath, decompressedDirectory);

                var validator = CreateDirectoryValidator(sourceDirectoryPath, decompressedDirectory);
                validator.ProgressBar = progressBar;
                validator.FileFilter = BackupFilesFilter.GetFilePathFilter();
                validator.RelativeDirectoryFilter = BackupFilesFilter.GetRelativeDirectoryPathFilter();
                validator.ValidateDirectories();
            }
            finally
            {
                //make cleanup
                if (FileSystemContext.Default.DirectoryExists(decompressedDirectory))
                {
                    FileSystemContext.Default.DeleteDirectory(decompressedDirectory, true);
                }
            }
        }

        protected virtual IZipFileDecompressor CreateZipDecompressor()
        {
            return new IonicZipFileDecompressor();
        }

        protected virtual IDirectoryContentValidator CreateDirectoryValidator(string sourcePath, string targetPath)
        {
            return new DirectoryContentValidator
            {
                SourceDirectory = sourcePath,
                TargetDirectory = targetPath
            };
        }
    }
}
