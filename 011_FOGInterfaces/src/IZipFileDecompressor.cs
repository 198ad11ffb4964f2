/*
 * Extracts the archive at one path into a target path.
 */
using System;

namespace FOG.Interfaces
{
    public interface IZipFileDecompressor
    {
        void Uncompress(String archivePath, String targetPath);
    }
}
