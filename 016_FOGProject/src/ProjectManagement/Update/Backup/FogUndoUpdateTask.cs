/*
 * Undoes a project update by restoring the project folder from a zip backup.
 * RestoreProjectFromBackup checks that the archive and the folder exist, deletes the filtered
 * folder content and then unpacks the archive into the folder, with progress split between the two
 * steps. Execute runs it against the application's status bar, and ExecuteForTest runs it with a
 * dummy progress bar and no delay. BackupProjectPath, ProjectPath and BackupFilesFilter must be
 * set first.
 */
using System;
using System.IO;
using System.Threading;
using FOG.Common;
using FOG.Common.Files;
using FOG.Interfaces;
using FOG.Common.ProgressBars;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Backup
{
    class FogUndoUpdateTask
    {
        public string ProjectPath
        {
            get;
            set;
        }

        public string BackupProjectPath
        {
            get;
            set;
        }

        public CalveNiaFileFilter BackupFilesFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Only CalveNiaUpdateCriticalException gets past this method; every other error is just
        /// written to the console.
        /// </summary>
        public void Execute(ApplicationContext context)
        {
            Thread.Sleep(1000);
            try
            {
                using (IFogProgressBar progressBar = new ArcMapStatusBarProgressBar(context.Application.StatusBar))
                {
                    RestoreProjectFromBackup(progressBar);
                }
            }
            catch (CalveNiaUpdateCriticalException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        internal void ExecuteForTest()
        {
            RestoreProjectFromBackup(new DummyProgressBar());
        }

        private void RestoreProjectFromBackup(IFogProgressBar progressBar)
        {
            // These two checks sit outside the try block, so a missing archive or folder is not
            // wrapped as critical; through Execute it ends up only on the console, and the project
            // is left untouched.
            if (!FileSystemContext.Default.FileExists(BackupProjectPath))
            {
                throw new FileNotFoundException(BackupProjectPath);
            }
            if (!FileSystemContext.Default.DirectoryExists(ProjectPath))
            {
                throw new DirectoryNotFoundException(ProjectPath);
            }

            // Two equal shares: the first covers deletion, the second decompression.
            progressBar.PrepareSimpleTaskSharing(2);
            try
            {
                //first - delete files
                using (var projectDeleteProgressBar = progressBar.CreateShareCoverer())
                {
                    var directoryContentDeleter = CreateDirectoryContentDeleter(projectDeleteProgressBar);
                    directoryContentDeleter.Delete();
                }
                

                //second - decompress to target folder
                using (var decompressProgressBar = progressBar.CreateShareCoverer())
                {
                    var decompressor = CreateDecompressor();
                    decompressor.Uncompress(BackupProjectPath, ProjectPath);
                }
            }
            catch (Exception ex)
            {
                // Any failure once deletion has begun is critical, because the folder may already
                // be partly emptied; the message names the archive so the backup can be found.
                throw new CalveNiaUpdateCriticalException(
                    string.Format(Common.Properties.Resources.CANT_REVERSE_PROJECT_UPDATE_TEMPLATE,
                    BackupProjectPath),
                    ex);
            }
        }

        protected virtual IZipFileDecompressor CreateDecompressor()
        {
            return new IonicZipFileDecompressor();
        }

        protected virtual IDirectoryContentDeleter CreateDirectoryContentDeleter(IFogProgressBar progressBar)
        {
            // Deletion is recursive and limited by BackupFilesFilter; if that filter is null, the
            // resulting exception is wrapped as critical by the caller.
            return new DirectoryContentDeleterWithGeodatabases
            {
                FileFilter = BackupFilesFilter.GetFilePathFilter(),
                RelativeDirectoryFilter = BackupFilesFilter.GetRelativeDirectoryPathFilter(),
                IsRecursive = true,
                TargetDirectory = ProjectPath,
                ProgressBar = progressBar 
            };
        }
    }
}
