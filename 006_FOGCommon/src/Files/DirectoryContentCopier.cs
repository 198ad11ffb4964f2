/*
 * Recursively copies the files and folders under SourceDirectory into TargetDirectory, mirroring
 * the folder structure. Copy fills in missing options, sizes the progress bar from the source
 * tree, then walks both trees in step through paired RelativeDirectory values, so each source
 * folder maps to the target folder with the same relative path. FileFilter decides for each file
 * and RelativeDirectoryFilter for each subfolder, judged by its path relative to the source root;
 * all file system work goes through FileSystemContext.Default.
 */
using System;
using System.IO;
using FOG.Interfaces;

namespace FOG.Common.Files
{
    public class DirectoryContentCopier : IDirectoryContentCopier
    {
        #region IDirectoryContentCopier members

        public Predicate<String> FileFilter { get; set; }

        public Predicate<String> RelativeDirectoryFilter { get; set; }

        public String TargetDirectory { get; set; }

        public String SourceDirectory { get; set; }

        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Validation must run first because it installs the default filters and progress bar that
        /// the later steps call without null checks; both roots start with an empty relative path.
        /// </summary>
        public void Copy()
        {
            ValidateParameters();
            ProgressBar.Initialize(String.Empty, FileSystemContext.Default.CalculateTotalSizeInKb(SourceDirectory));
            CopyDirectoryContent(new RelativeDirectory(SourceDirectory),
                                 new RelativeDirectory(TargetDirectory));
        }

        #endregion

        #region private methods

        /// <summary>
        /// Null filters become accept-all lambdas and a null progress bar becomes a
        /// DummyProgressBar, written back to the properties so they persist after the call. The
        /// target only has to be named because CopyDirectoryContent creates it; the source must
        /// name an existing directory, otherwise InvalidOperationException is thrown.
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

            if (String.IsNullOrEmpty(TargetDirectory))
            {
                throw new InvalidOperationException("Target directory is not specified already");
            }

            if (String.IsNullOrEmpty(SourceDirectory) || !FileSystemContext.Default.DirectoryExists(SourceDirectory))
            {
                throw new InvalidOperationException("Source directory is not specified");
            }
        }

        private void CopyDirectoryContent(RelativeDirectory sourceDirectory, RelativeDirectory targetDirectory)
        {
            // Created before the file loop, so a folder whose files all fail FileFilter still
            // appears in the target as an empty folder.
            FileSystemContext.Default.CreateDirectoryIfNecessary(targetDirectory.AbsolutePath);
            String[] sourceFiles = FileSystemContext.Default.GetFilesFromDirectory(sourceDirectory.AbsolutePath, "*.*", SearchOption.TopDirectoryOnly);
            foreach (String sourceFile in sourceFiles)
            {
                if (FileFilter(sourceFile))
                {
                    // The file keeps its name under the matching target folder: C:\src\a\x.txt,
                    // copied while the target is C:\dst\a, becomes C:\dst\a\x.txt.
                    String filePath = Path.Combine(targetDirectory.AbsolutePath, Path.GetFileName(sourceFile));
                    FileSystemContext.Default.CopyFile(sourceFile, filePath);
                }
            }

            String[] subdirectories = FileSystemContext.Default.GetSubdirectories(sourceDirectory.AbsolutePath);
            foreach (String subdirectory in subdirectories)
            {
                String subdirName = Path.GetFileName(subdirectory);
                RelativeDirectory subDirPath = targetDirectory.Append(subdirName);
                RelativeDirectory relativeSubDirPath = sourceDirectory.Append(subdirName);
                // The filter sees the source-relative path, such as a\b for C:\src\a\b; a rejected
                // folder is neither created nor descended into, so its whole subtree is skipped.
                if (ShoudlDirectoryTakePart(relativeSubDirPath))
                {
                    CopyDirectoryContent(relativeSubDirPath, subDirPath);
                }
            }
        }

        private bool ShoudlDirectoryTakePart(RelativeDirectory directory)
        {
            return RelativeDirectoryFilter(directory.RelativePath);
        }

        #endregion
    }
}
