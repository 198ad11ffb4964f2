/*
 * Packs a folder tree into a zip archive with Ionic.Zip. CompressTo stores the file filter in a
 * field, then AddToArchieve walks the source recursively, adding each accepted file under an entry
 * folder that mirrors its relative location and advancing the progress bar by its size. Save
 * writes the archive at the end. A temporary folder holds the library's working files and is
 * deleted afterwards, and any failure is rethrown wrapped with the source and target paths.
 */
using System;
using System.IO;
using System.Linq;
using FOG.Interfaces;
using Ionic.Zip;

namespace FOG.Common.Files
{
    public class IonicZipFileCompressor : IZipFileCompressor
    {

        #region fields

        private const String LOCK_EXTENSION = ".lock";
        private const String FILE_SEARCH_PATTERN = "*.*";

        private Predicate<String> m_sourceFileFilter;
        #endregion

        #region IZipFileCompressor members

        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Files whose extension is exactly .lock are left out; the comparison is case-sensitive,
        /// so .LOCK files are still added. The second argument is the path the archive file is
        /// written to.
        /// </summary>
        public void CompressTo(String sourceFolder, String targetFolder)
        {
            CompressTo(sourceFolder, targetFolder, filePath => Path.GetExtension(filePath) != LOCK_EXTENSION);
        }

        private void CompressTo(String sourceFolder, String targetFolder, Predicate<String> sourceFileFilter)
        {
            if (ProgressBar == null)
            {
                ProgressBar = new ProgressBars.DummyProgressBar();
            }
            ProgressBar.Initialize(String.Empty, FileSystemContext.Default.CalculateTotalSizeInKb(sourceFolder));
            // Kept in a field because AddToArchieve and its recursive calls read it instead of
            // taking it as a parameter.
            m_sourceFileFilter = sourceFileFilter;
            try
            {
                using (var tmpDir = new FogTemporaryDirectory())
                {
                    // Zip64 is used only when sizes require it, and entry names are always encoded
                    // as UTF-8 so non-ASCII file names are kept intact.
                    using (var archieve = new ZipFile
                                              {
                                              	UseZip64WhenSaving = Zip64Option.AsNecessary,
                                              	TempFileFolder = tmpDir.DirectoryPath,
                                              	AlternateEncoding = System.Text.Encoding.UTF8,
                                              	AlternateEncodingUsage = ZipOption.Always,

                                              })
                    {
                        AddToArchieve(archieve, sourceFolder, String.Empty);
                        archieve.Save(targetFolder);
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception(String.Format("Failed to compress {0} into {1}", sourceFolder, targetFolder), ex);
            }
        }

        #endregion

        #region private methods

        private void AddToArchieve(ZipFile archieve, String sourceDirectoryPath, String internalDirectoryPath)
        {
            var sourceFiles = FileSystemContext.Default.GetFilesFromDirectory(sourceDirectoryPath, FILE_SEARCH_PATTERN, SearchOption.TopDirectoryOnly);
            // A folder with no files is added as an explicit directory entry so it still appears
            // on extraction. A folder whose files exist but are all filtered out gets no entry of
            // its own.
            if (!sourceFiles.Any())
            {
                archieve.AddDirectoryByName(internalDirectoryPath);
            }
            else
            {
                foreach (var directoryFile in sourceFiles)
                {
                    if (m_sourceFileFilter(directoryFile))
                    {
                        CompressFile(archieve, internalDirectoryPath, directoryFile);
                    }
                }           
            }

            var subDirectories = FileSystemContext.Default.GetSubdirectories(sourceDirectoryPath);
            foreach (var directoryPath in subDirectories)
            {
                var directoryName = Path.GetFileName(directoryPath);
                if (directoryName == null)
                {
                    throw new InvalidOperationException("Can't get direcotry name for path " + directoryPath);
                }

                // The root maps to an empty entry path, so its children get no prefix: C:\src\a\b
                // becomes the entry folder a\b.
                var subInternalDirectoryName = String.IsNullOrEmpty(internalDirectoryPath) ? directoryName : Path.Combine(internalDirectoryPath, directoryName);
                AddToArchieve(archieve, directoryPath, subInternalDirectoryName);
            }
        }

        private void CompressFile(ZipFile archieve, String internalDirectoryPath, String directoryFile)
        {
            try
            {
                archieve.AddFile(directoryFile, internalDirectoryPath);
                // Steps by the file's size in KB, the same unit as the total passed to Initialize.
                ProgressBar.Step(FileSystemContext.Default.GetFileSizeInKb(directoryFile));
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Failed to compress {0}", directoryFile), ex);
            }
        }
        #endregion
    }


}
