/*
 * Compresses a source folder into a target folder, with a settable progress bar.
 */
using System;

namespace FOG.Interfaces
{
    public interface IZipFileCompressor
    {
        IFogProgressBar ProgressBar { set; get; }
        void CompressTo(String sourceFolder, String targetFolder);
    }
}
