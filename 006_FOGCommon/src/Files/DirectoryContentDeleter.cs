/*
 * Recursively deletes the files and folders under TargetDirectory, and the target folder itself
 * once it is empty. Delete fills in missing options, sizes the progress bar, then calls
 * DeleteDirectoryContent on the root. Each level deletes its accepted files, handles its
 * subfolders, and removes itself only if nothing was kept: a file rejected by FileFilter, a
 * subfolder rejected by RelativeDirectoryFilter, a subfolder that survives its own pass, or any
 * subfolder at all when IsRecursive is false.
 */
using System;
using System.IO;
using FOG.Interfaces;

namespace FOG.Common.Files
{
    public class DirectoryContentDeleter : IDirectoryContentDeleter
    {
        #region ctor

        /// <summary>
        /// Recursion is on by default. With IsRecursive false, only the top folder's accepted files
        /// are deleted, and the folder itself is removed only when it has no subfolders.
        /// </summary>
        public DirectoryContentDeleter()
        {
            IsRecursive = true;
        }

        #endregion

        #region IDirectoryContentDeleter members

        public Predicate<String> FileFilter { get; set; }

        public Predicate<String> RelativeDirectoryFilter { get; set; }

        public String TargetDirectory { get; set; }

        public Boolean IsRecursive { get; set; }

        public IFogProgressBar ProgressBar { get; set; }

        public void Delete()
        {
            ValidateParameters();
            ProgressBar.Initialize(String.Empty, FileSystemContext.Default.CalculateTotalSizeInKb(TargetDirectory));
            DeleteDirectoryContent(new RelativeDirectory(TargetDirectory));
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Defaults are written back to the properties. The target must name an existing directory,
        /// otherwise InvalidOperationException is thrown.
        /// </summary>
        private void ValidateParameters()
        {
            if (FileFilter == null)
            {
                FileFilter = f => true;
            }

            if (RelativeDirectoryFilter == null)
            {
                RelativeDirectoryFilter = d => true;
            }

            if (ProgressBar == null)
            {
                ProgressBar = new ProgressBars.DummyProgressBar();
            }

            if (String.IsNullOrEmpty(TargetDirectory) || !FileSystemContext.Default.DirectoryExists(TargetDirectory))
            {
                throw new InvalidOperationException("Target directory is not specified");
            }
        }

        /// <summary>
        /// Virtual, and the recursive calls also go through it, so an override changes how every
        /// level is handled, not only the root.
        /// </summary>
        protected virtual void DeleteDirectoryContent(RelativeDirectory targetDirectory)
        {
            FileSystemContext.Default.AllowDirectoryEditing(targetDirectory.AbsolutePath);
            String[] entries = FileSystemContext.Default.GetFilesFromDirectory(targetDirectory.AbsolutePath, "*.*", SearchOption.TopDirectoryOnly);
            // Stays true only while everything at this level is removed; any kept item clears it,
            // which keeps this folder and therefore every ancestor in place.
            Boolean shouldBeDeleted = true;
            foreach (String entry in entries)
            { 
                // FileFilter receives the full file path; a file it rejects is kept.
                if(!FileFilter(entry))
                {
                    shouldBeDeleted = false;
                    continue;
                }
                FileSystemContext.Default.DeleteFile(entry);
            }

            String[] subdirectories = FileSystemContext.Default.GetSubdirectories(targetDirectory.AbsolutePath);
            if (IsRecursive)
            {
                foreach (String subdirectory in subdirectories)
                {
                    String subdirName = Path.GetFileName(subdirectory);
                    RelativeDirectory subDirPath = targetDirectory.Append(subdirName);
                    if (!ShoudlDirectoryTakePart(subDirPath))
                    {
                        shouldBeDeleted = false;
                        continue;
                    }
            		DeleteDirectoryContent(subDirPath);
                    // The child pass may have kept items, so the disk is checked afterwards to
                    // pass that upward. Example: if T\S keeps S\keep.txt, S survives, so T is kept
                    // too.
                    if (FileSystemContext.Default.DirectoryExists(subDirPath.AbsolutePath))
                    {
                        shouldBeDeleted = false;	
                    }
                }
            }
            else if (subdirectories.Length > 0)
            {
                shouldBeDeleted = false;
            }
            if (shouldBeDeleted)
            {
                FileSystemContext.Default.DeleteEmptyDirectory(targetDirectory.AbsolutePath);
            }
        }
        #endregion
        
        #region private methods
        
        private bool ShoudlDirectoryTakePart(RelativeDirectory directory)
        {
            return RelativeDirectoryFilter(directory.RelativePath);
        }
        #endregion
    }
}
