using System;
using System.IO;
using System.Text;
using FOG.Common.Utilities;

namespace FOG.Common
{
    /// <summary>
    /// Access to the local file system, as FileSystemContext.Default gives it.
    /// </summary>
    public interface IFileSystemContext
    {
        bool DeleteFile(string path);
        bool DeleteDirectory(string path, bool recursive);
        void DeleteDirectoryUnsafe(string path, bool recursive);
        void DeleteEmptyDirectory(string path);
        void AllowDirectoryEditing(string path);
        bool IsFileNameValid(string fileName);
        bool IsPathValid(string path);
        bool IsFirstFileLastModified(string filePath1, string filePath2);
        string MakeRelativePath(string absolutePath, string relativePathBase);
        void CreateDirectoryIfNecessary(string path);
        void CreateDirectoryIfNecessary(string path, Action<string> onDirectoryCreated);
        void CreateDirectory(string path);
        void CopyDirectory(string sourcePath, string targetPath, Predicate<string> sourceFileFilter);
        void CopyDirectory(string sourcePath, string targetPath);
        void CopyFile(string sourcePath, string targetPath);
        void MoveDirectoryUnsafe(string sourcePath, string targetPath);
        bool MoveDirectory(string sourcePath, string targetPath);
        void CopyOrOverwriteFile(string sourcePath, string targetPath);
        bool DirectoryExists(string path);
        string[] GetFilesFromDirectory(string path, string searchPattern, SearchOption searchOption);
        string[] GetSubdirectories(string path);
        bool FileExists(string path);
        bool HasWriteAccessToDirectory(string directoryPath);
        ProcessContext StartProcess(System.Diagnostics.ProcessStartInfo processStartInfo);
        ProcessContext StartProcess(System.Diagnostics.ProcessStartInfo processStartInfo, TimeSpan timeout);
        bool IsWin64(System.Diagnostics.Process process);
        string[] ReadAllTextFile(string filePath, Encoding encoding);
        void MakeDirectoryWritableWithSubdirectories(string directoryPath);
        void MakeFileWritable(string filePath);
        void MakeDirectoryCompressedWithSubdirectories(string directoryPath);
        void MakeFileCompressed(string filePath);
        int GetFileSizeInKb(string fileName);
        int CalculateTotalSizeInKb(string directoryPath);
        TextWriter CreateTextFile(string file);
        StreamWriter AppendTextToFile(string file);
    }
}
