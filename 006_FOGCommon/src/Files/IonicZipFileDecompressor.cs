/*
 * Extracts every entry of a zip archive into a target folder, using a temporary folder for
 * Ionic.Zip's working files; that folder is deleted before the archive is closed.
 */
using System;
using Ionic.Zip;

namespace FOG.Common.Files
{
    public class IonicZipFileDecompressor : FOG.Interfaces.IZipFileDecompressor
    {
        #region IZipFileDecompressor members

        public void Uncompress(String archivePath, String targetPath)
        {
            var options = new ReadOptions { StatusMessageWriter = null };
            using (var zip = ZipFile.Read(archivePath, options))
            {
                using (var tmpDir = new FogTemporaryDirectory())
                {
                    zip.TempFileFolder = tmpDir.DirectoryPath;
                    // Throws if any extracted file already exists at the target, instead of
                    // overwriting it.
                    zip.ExtractAll(targetPath, ExtractExistingFileAction.Throw);
                }
            }
        }

        #endregion
    }
}
