/*
 * Checks that every filtered file and folder under SourceDirectory also exists at the same
 * relative place under TargetDirectory, and throws on the first one that is missing.
 * ValidateDirectories fills in missing options, sizes the progress bar from the target tree, and
 * walks both trees in step through paired RelativeDirectory values. Only presence is compared:
 * sizes and contents are not read, and extra items in the target are ignored. The progress bar
 * advances by the size in KB of each file it verifies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FOG.Common.Files;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Common.Files
{
    public class DirectoryContentValidator : IDirectoryContentValidator
    {
        public Predicate<String> FileFilter { get; set; }

        public Predicate<String> RelativeDirectoryFilter { get; set; }

        public String TargetDirectory { get; set; }

        public String SourceDirectory { get; set; }

        public IFogProgressBar ProgressBar { get; set; }

        public void ValidateDirectories()
        {
            ValidateParameters();
            ProgressBar.Initialize(String.Empty, FileSystemContext.Default.CalculateTotalSizeInKb(TargetDirectory));
            ValidateDirectory(new RelativeDirectory(SourceDirectory), new RelativeDirectory(TargetDirectory));
        }

        /// <summary>
        /// Null filters become accept-all lambdas and a null progress bar becomes a
        /// DummyProgressBar. Both roots must name existing directories, otherwise
        /// InvalidOperationException is thrown.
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

            if (String.IsNullOrEmpty(SourceDirectory) || !FileSystemContext.Default.DirectoryExists(SourceDirectory))
            {
                throw new InvalidOperationException("Source directory is not specified");
            }
        }
        private void ValidateDirectory(RelativeDirectory sourceDirectory, RelativeDirectory targetDirectory)
        {
            // Guards each recursion level; the message names the source folder that has no
            // counterpart in the target.
            if (!FileSystemContext.Default.DirectoryExists(targetDirectory.AbsolutePath))
            {
            	throw new Exception(String.Format(Resources.DIRECTORY_DOES_NOT_EXIST_AFTER_BACKUP_TEMPLATE, sourceDirectory.AbsolutePath));
            }
        
            String[] sourceFiles = FileSystemContext.Default.GetFilesFromDirectory(sourceDirectory.AbsolutePath, "*.*", SearchOption.TopDirectoryOnly);
            // A null listing is treated as an empty set.
            HashSet<String> wantedSet = new HashSet<String>(sourceFiles ?? Enumerable.Empty<String>());
            String[] targetFiles = FileSystemContext.Default.GetFilesFromDirectory(targetDirectory.AbsolutePath, "*.*", SearchOption.TopDirectoryOnly);
            HashSet<String> currentSet = new HashSet<String>(targetFiles ?? Enumerable.Empty<String>());
            // Only source files accepted by FileFilter, which is given the full source path, are
            // required in the target.
            foreach (String sourceFile in wantedSet.Where(f => FileFilter(f)))
            {
                var fileTargetPath = Path.Combine(targetDirectory.AbsolutePath, Path.GetFileName(sourceFile));
            
            
                // Membership is an exact, case-sensitive string match against the target listing,
                // so the expected path, built from the target folder and the file name, must be
                // spelled the way the listing spells it. Example: C:\src\a\x.txt is expected as
                // C:\dst\a\x.txt.
                if (!currentSet.Contains(fileTargetPath))
                {
                	throw new Exception(String.Format(Resources.FILE_DOES_NOT_EXIST_AFTER_BACKUP_TEMPLATE, sourceFile));
                }
                ProgressBar.Step(FileSystemContext.Default.GetFileSizeInKb(fileTargetPath));

            }

            String[] sourceSubdirectories = FileSystemContext.Default.GetSubdirectories(sourceDirectory.AbsolutePath);
            String[] targetSubdirectories = FileSystemContext.Default.GetSubdirectories(targetDirectory.AbsolutePath);
            HashSet<String> targetSet = new HashSet<String>(targetSubdirectories ?? Enumerable.Empty<String>());
            foreach (String subdirectory in sourceSubdirectories)
            {
            	String subdirName = Path.GetFileName(subdirectory);
                RelativeDirectory subdirTargetPath = targetDirectory.Append(subdirName);
                RelativeDirectory relativeSubdirPath = sourceDirectory.Append(subdirName);
                // Folders rejected by RelativeDirectoryFilter, judged by their source-relative
                // path such as a\b, are not checked, and their subtrees are skipped.
                if(!ShoudlDirectoryTakePartInValidation(relativeSubdirPath))
                {
                   continue;
                }
                // Uses the same exact-match rule as for files, applied to the absolute path of the
                // target subfolder.
                if (!targetSet.Contains(subdirTargetPath.AbsolutePath))
                {
                	throw new Exception(String.Format(Resources.DIRECTORY_DOES_NOT_EXIST_AFTER_BACKUP_TEMPLATE, subdirectory));
                }
                ValidateDirectory(relativeSubdirPath, subdirTargetPath);
            }
        }

        private bool ShoudlDirectoryTakePartInValidation(RelativeDirectory directory)
        {
            return RelativeDirectoryFilter(directory.RelativePath);
        }
    }
}
