using System;
using System.IO;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using FOG.Common.Utilities;
using FOG.Common.Files;

namespace FOG.Common
{
    /// <summary>
    /// Represents a context which allows communication with local file system.
    /// </summary>
    public class FileSystemContext :
        IFileSystemContext
    {
        #region Private fields
        /// <summary>
        /// Contains a cached instance of a file system context.
        /// </summary>
        private static IFileSystemContext m_defaultContext = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemContext"/> class.
        /// </summary>
        private FileSystemContext()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns a <see cref="IFileSystemContext"/> instance which
        /// is supposed to be instanced per current user context.
        /// </summary>
        public static IFileSystemContext Default
        {
            get
            {
                // Created lazily on first access and shared afterwards.
                if (m_defaultContext == null)
                {
                    m_defaultContext = new FileSystemContext();
                }
                return m_defaultContext;
            }
        }
        #endregion

        #region IFileSystemContext implementation
        /// <summary>
        /// Safely deletes a file.
        /// </summary>
        /// <param name="path">Physical path of a file</param>
        /// <returns>
        /// The value indicating whether operation was successful.
        /// </returns>
        public bool DeleteFile(string path)
        {
            // if the file doesn't exist...
            if(!File.Exists(path))
            {
                // ok...
                return true;
            }

            // A missing path, including one that names a directory, counts as deleted. The
            // read-only bit is cleared first because deleting a read-only file throws.
            FileInfo file = new FileInfo(path);
            if((file.Attributes & FileAttributes.ReadOnly)
                == FileAttributes.ReadOnly)
            {
                // Subtracting the flag is valid only because the check above proves the bit is
                // set.
                file.Attributes -= FileAttributes.ReadOnly;
            }

            // Any delete failure, such as a locked file, is swallowed and reported as false.
            if((file.Attributes & FileAttributes.ReadOnly) == 0)
            {
                try
                {
                    file.Delete();
                    return true;
                }
                catch(System.Exception)
                {
                }
            }

            // failed to delete file...
            return false;
        }

        /// <summary>
        /// Safely deletes a directory.
        /// </summary>
        /// <param name="path">Directory physical path</param>
        /// <param name="recursive">
        /// true to remove directories, subdirectories, and files in path; false to remove only an empty directory.
        /// </param>
        /// <returns>
        /// The value indicating whether operation was successful.
        /// </returns>
        public bool DeleteDirectory(string path, bool recursive)
        {
            try
            {
                // Every exception becomes false; use DeleteDirectoryUnsafe to see the cause.
                DeleteDirectoryUnsafe(path, recursive);
                return true;
            }
            catch(System.Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Unsafely deletes a directory.
        /// </summary>
        /// <param name="path">Directory physical path</param>
        /// <param name="recursive">
        /// true to remove directories, subdirectories, and files in path; false to remove only an empty directory.
        /// </param>
        /// <exception cref="System.IO.IOException">
        /// Failed to delete a directory.
        /// </exception>
        public void DeleteDirectoryUnsafe(string path, bool recursive)
        {
            // A missing directory is not an error.
            if (!Directory.Exists(path))
            {
                return;
            }

            var deleter = new DirectoryContentDeleter
            {
                TargetDirectory = path,
                IsRecursive = recursive
            };
            deleter.Delete();
        }

        /// <summary>
        /// Deletes an empty directory.
        /// </summary>
        /// <param name="path">Empty directory physical path</param>
        public void DeleteEmptyDirectory(string path)
        {
            // Throws if the directory is missing or not empty.
            Directory.Delete(path);
        }

        /// <summary>
        /// Sets the parameters of directory so it can be used for
        /// further editing (deleting, writing etc).
        /// </summary>
        /// <param name="path">Directory physical path</param>
        /// <exception cref="System.IO.IOException">
        /// Failed to change directory settings.
        /// </exception>
        public void AllowDirectoryEditing(string path)
        {
            // if the directory doesn't exist...
            if (!Directory.Exists(path))
            {
                return;
            }

            // get the directory info to remove READONLY attribute
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            if ((dirInfo.Attributes & FileAttributes.ReadOnly)
                == FileAttributes.ReadOnly)
            {
                dirInfo.Attributes -= FileAttributes.ReadOnly;
            }
            
            // check the attributes...
            if((dirInfo.Attributes & FileAttributes.ReadOnly) != 0)
            {
                // Reached only if clearing the attribute did not take effect.
                throw new IOException(Properties.Resources.CAN_T_DELETE_READONLY_DIRECTORY);
            }
        }

        /// <summary>
        /// Returns the value indicating whether there are no invalid symbols in
        /// the provided filename (doesn't take the directory into account).
        /// </summary>
        /// <param name="fileName">File name (doesn't include path)</param>
        /// <returns>
        /// true if file name is allowed in xy, false otherwise
        /// </returns>
        public bool IsFileNameValid(string fileName)
        {
            // Null or empty is invalid; only characters are checked, not length or reserved names.
            return !string.IsNullOrEmpty(fileName) &&
                (fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0);
        }

        /// <summary>
        /// Returns the value indicating whether there are no invalid symbols in
        /// the provided file path.
        /// </summary>
        /// <param name="path">Path to some file</param>
        /// <returns>
        /// true if path is allowed, false otherwise
        /// </returns>
        public bool IsPathValid(string path)
        {
            // Same rule as IsFileNameValid with the smaller path character set, so separators and
            // colons pass.
            return !string.IsNullOrEmpty(path) &&
                (path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0);
        }

        /// <summary>
        /// Check if one file was modified (file system entity was lastwritten) after another file.
        /// </summary>
        public bool IsFirstFileLastModified(string filePath1, string filePath2)
        {
            FileInfo fileInfo1 = new FileInfo(filePath1);
            FileInfo fileInfo2 = new FileInfo(filePath2);

            // Equal write times count as true. A missing file reports the earliest possible file
            // time, so it is never later than an existing file.
            return fileInfo1.LastWriteTime >= fileInfo2.LastWriteTime;
        }
        
        /// <summary>
        /// Converts the specified absolute path to a path that is relative to the
        /// specified directory.
        /// </summary>
        /// <param name="absolutePath">The absolute path. If this parameter is a
        /// relative path, it is first converted to an absolute path by combining it
        /// with the current workspace directory before it is made relative to the specified
        /// directory.</param>
        /// <param name="relativePathBase">The directory that defines the start of the
        /// returned path. This directory should always be a subfolder of the workspace
        /// directory.</param>
        /// <returns>A relative path that describes the specified absolute path.</returns>
        public string MakeRelativePath(string absolutePath, string relativePathBase)
        {
            // Empty strings are rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(absolutePath))
            {
                throw new ArgumentNullException("absolutePath");
            }
            if (string.IsNullOrEmpty(relativePathBase))
            {
                throw new ArgumentNullException("relativePathBase");
            }

            // Without the trailing separator the Uri treats the last folder as a file, so C:\data
            // with C:\data\maps\a.mxd would give data\maps\a.mxd instead of maps\a.mxd.
            if (!relativePathBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                relativePathBase = relativePathBase + Path.DirectorySeparatorChar;

            // Both arguments must be absolute here; a relative path makes the Uri constructor
            // throw UriFormatException.
            Uri absoluteUri = new Uri(absolutePath);
            Uri relativeUri = new Uri(relativePathBase);
            // A target outside the base yields a path with .. parts, e.g. C:\other\x.mxd against
            // C:\data\ gives ..\other\x.mxd.
            Uri relativizedUri = relativeUri.MakeRelativeUri(absoluteUri);
            // Uri output uses '/' and escapes characters, e.g. a b.mxd comes back as a%20b.mxd;
            // the replace and the decode below restore a b.mxd with Windows separators.
            string relativizedPath = relativizedUri.ToString().Replace('/', Path.DirectorySeparatorChar);
            
            relativizedPath = Uri.UnescapeDataString(relativizedPath);

            return relativizedPath;
        }

        /// <summary>
        /// Creates directory is it doesn't exist yet.
        /// </summary>
        /// <param name="path">Path to a directory</param>
        public void CreateDirectoryIfNecessary(string path)
        {
            CreateDirectoryIfNecessary(path, null);
        }

        /// <summary>
        /// Creates directory is it doesn't exist yet.
        /// </summary>
        /// <param name="path">Path to a directory</param>
        /// <param name="onDirectoryCreated">A callback</param>
        public void CreateDirectoryIfNecessary(string path, Action<string> onDirectoryCreated)
        {
            // Null or empty ends the recursion; GetDirectoryName returns null for a root, so the
            // walk up the parents stops there.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (!DirectoryExists(path))
            {
                // first create a parent directory if necessary...
                CreateDirectoryIfNecessary(System.IO.Path.GetDirectoryName(path));
                // then create our required directory...
                CreateDirectory(path);
                // The callback fires only for the requested directory, never for parents created
                // on the way.
                if (onDirectoryCreated != null)
                {
                    onDirectoryCreated(path);
                }
            }
        }

        /// <summary>
        /// Creates a directory.
        /// </summary>
        /// <remarks>
        /// Unlike <see cref="CreateDirectoryIfNecessary"/> this method
        /// requires that parent directory exists. Otherwise, the error
        /// would araise.
        /// </remarks>
        /// <param name="path">Path to a directory</param>
        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Copies the directory and all its subdirectories to the specified path.
        /// </summary>
        /// <param name="sourcePath">Path to the source directory</param>
        /// <param name="targetPath">Path to the destination directory</param>
        /// <param name="sourceFileFilter">A filter to determine which files to skip.</param>
        public void CopyDirectory(
            string sourcePath,
            string targetPath,
            Predicate<string> sourceFileFilter
        )
        {
            // A missing source directory copies nothing and raises no error.
            if(!Directory.Exists(sourcePath))
            {
                return;
            }

            var copier = new DirectoryContentCopier
                {
                    SourceDirectory = sourcePath,
                    TargetDirectory = targetPath,
                    FileFilter = sourceFileFilter
                };
            copier.Copy();
        }

        /// <summary>
        /// Copies the directory and all its subdirectories to the specified path
        /// including all files.
        /// </summary>
        /// <param name="sourcePath">Path to the source directory</param>
        /// <param name="targetPath">Path to the destination directory</param>
        public void CopyDirectory(string sourcePath, string targetPath)
        {
            CopyDirectory(sourcePath, targetPath, path => true);
        }

        /// <summary>
        /// Copies file from one path to another.
        /// </summary>
        /// <param name="sourcePath">Source file physical path</param>
        /// <param name="targetPath">Destination file physical path</param>
        public void CopyFile(string sourcePath, string targetPath)
        {
            // Throws if the target already exists; use CopyOrOverwriteFile to replace it.
            File.Copy(sourcePath, targetPath);
        }

        /// <summary>
        /// Moves directory unsafely.
        /// </summary>
        /// <param name="sourcePath">Source directory physical path</param>
        /// <param name="targetPath">Destination directory physical path</param>
        /// <exception cref="System.IO.IOException">
        /// Failed to move directory.
        /// </exception>
        public void MoveDirectoryUnsafe(string sourcePath, string targetPath)
        {
            // Throws if the target exists or the source is missing.
            Directory.Move(sourcePath, targetPath);
        }

        /// <summary>
        /// Safe attempt to move directory.
        /// </summary>
        /// <param name="sourcePath">Source directory physical path</param>
        /// <param name="targetPath">Destination directory physical path</param>
        /// <returns>
        /// True if directory was succesfully moved, false otherwise.
        /// </returns>
        public bool MoveDirectory(string sourcePath, string targetPath)
        {
            try
            {
                MoveDirectoryUnsafe(sourcePath, targetPath);
            }
            catch(System.Exception)
            {
                // Any exception is turned into false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a file and overwrites if there is already a file with the same name.
        /// </summary>
        /// <param name="sourcePath">Source file path to be copied</param>
        /// <param name="targetPath">Destination file path to be overwritten</param>
        public void CopyOrOverwriteFile(string sourcePath, string targetPath)
        {
            File.Copy(sourcePath, targetPath, true);
        }

        /// <summary>
        /// Gets the information about whether the directory exists.
        /// </summary>
        /// <param name="path">Path to the directory</param>
        /// <returns>True if directory exists, false otherwise.</returns>
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Returns an array of filenames matching a search pattern in a specified directory.
        /// </summary>
        public string[] GetFilesFromDirectory(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }

        /// <summary>
        /// Gets the information on all subdirectories.
        /// </summary>
        /// <param name="path">Path to the directory</param>
        /// <returns>An array of subdirectories names and paths</returns>
        public string[] GetSubdirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        /// <summary>
        /// Checks the provided path for file existance.
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <returns>True if file found, false otherwise.</returns>
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Returns the value indicated whether the current user has write access
        /// to the some directory.
        /// </summary>
        public bool HasWriteAccessToDirectory(string directoryPath)
        {
            // Only rules for the current user's SID or one of its groups count, inherited ones
            // included. A rule counts only if it covers every bit of Write, so a rule granting
            // part of it, such as only WriteData, is ignored.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            AuthorizationRuleCollection authorizationRules =
                Directory.GetAccessControl(directoryPath).GetAccessRules(true, true, typeof(SecurityIdentifier));

            bool allow = false;
            bool deny = false;

            for (int i = 0; i < authorizationRules.Count; ++i)
            {
                FileSystemAccessRule fsAccessRule =
                    (FileSystemAccessRule)authorizationRules[i];

                if (identity.User.Equals(fsAccessRule.IdentityReference) ||
                    identity.Groups.Contains(fsAccessRule.IdentityReference))
                {
                    if (fsAccessRule.AccessControlType.Equals(AccessControlType.Deny))
                    {
                        if ((fsAccessRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                        {
                            deny = true;
                        }
                    }
                    else if (fsAccessRule.AccessControlType.Equals(AccessControlType.Allow))
                    {
                        if ((fsAccessRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                        {
                            allow = true;
                        }
                    }
                }
            }

            // Any matching deny wins over any allow, and with no matching allow the answer is
            // false; e.g. an allow through a group plus a deny for the user gives false.
            return allow && !deny;
        }

        /// <summary>
        /// Starts the process asynchronously.
        /// </summary>
        /// <param name="processStartInfo">
        /// Provides parameters of the process being started. 
        /// This class cannot be inherited.
        /// </param>
        public ProcessContext StartProcess(System.Diagnostics.ProcessStartInfo processStartInfo)
        {
            return StartProcess(processStartInfo, TimeSpan.Zero);
        }

        /// <summary>
        /// Starts the process asynchronously.
        /// </summary>
        /// <param name="processStartInfo">
        /// Provides parameters of the process being started. 
        /// This class cannot be inherited.
        /// </param>
        /// <param name="timeout">
        /// Timeout value to wait.
        /// </param>
        public ProcessContext StartProcess(System.Diagnostics.ProcessStartInfo processStartInfo, TimeSpan timeout)
        {
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo);
            IsWin64(process);
            return new Utilities.ProcessContext(process, timeout);
        }

        /// <returns>
        /// True if process is 64 bit process, false otherwise.
        /// </returns>
        public bool IsWin64(System.Diagnostics.Process process)
        {
            // IsWow64Process is called only on OS version 5.1 or later; older versions return
            // false.
            if (System.Environment.OSVersion.Version.Major > 5 ||
                ((System.Environment.OSVersion.Version.Major == 5) && (System.Environment.OSVersion.Version.Minor >= 1)))
            {
                IntPtr processHandle;
                try
                {
                    // A process that has already exited makes the lookup throw, which yields
                    // false.
                    processHandle = System.Diagnostics.Process.GetProcessById(process.Id).Handle;
                }
                catch
                {
                    return false;
                }

                bool retVal;

                // Returns the WOW64 flag the OS reports for the process, or false when the call
                // fails.
                if (NativeMethods.IsWow64Process(processHandle, out retVal))
                {
                    return retVal;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        public string[] ReadAllTextFile(string filePath, Encoding encoding)
        {
            // Returns the file's lines, not a single string.
            return File.ReadAllLines(filePath, encoding);
        }

        /// <summary>
        /// Makes directory and all its subdirectories writable.
        /// </summary>
        /// <param name="directoryPath">Path to a directory</param>
        public void MakeDirectoryWritableWithSubdirectories(string directoryPath)
        {
            // A missing directory throws, and attribute errors on the directory itself propagate,
            // while errors on single files are swallowed by MakeFileWritable.
            DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);
            if ((dirInfo.Attributes & FileAttributes.ReadOnly)
                == FileAttributes.ReadOnly)
            {
                dirInfo.Attributes -= FileAttributes.ReadOnly;
            }

            foreach (var file in dirInfo.GetFiles())
            {
                MakeFileWritable(file.FullName);
            }

            foreach (var subDir in dirInfo.GetDirectories())
            {
                MakeDirectoryWritableWithSubdirectories(subDir.FullName);
            }
        }

        /// <summary>
        /// Makes file writable.
        /// </summary>
        public void MakeFileWritable(string filePath)
        {
            // Errors such as a missing file or denied access are swallowed; the file simply stays
            // as it was.
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);

                if ((fileInfo.Attributes & FileAttributes.ReadOnly)
                    == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes -= FileAttributes.ReadOnly;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compresses directory and all its subdirectories.
        /// </summary>
        public void MakeDirectoryCompressedWithSubdirectories(string directoryPath)
        {
            // Only files are compressed; the directories' own compression attribute is not set.
            DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);

            foreach (var file in dirInfo.GetFiles())
            {
                MakeFileCompressed(file.FullName);
            }

            foreach (var subDir in dirInfo.GetDirectories())
            {
                MakeDirectoryCompressedWithSubdirectories(subDir.FullName);
            }
        }

        /// <summary>
        /// Compresses file.
        /// </summary>
        public void MakeFileCompressed(string filePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);

                // Already compressed files are skipped; any failure, including a file open
                // elsewhere, is swallowed.
                if ((fileInfo.Attributes & FileAttributes.Compressed)
                    != FileAttributes.Compressed)
                {
                    EnableCompression(filePath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enables NTFS compression on a given file.
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        private static void EnableCompression(string fileName)
        {
            // FileShare.None makes the open fail while any other handle to the file exists.
            using (FileStream fileStream =
                File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // Get a file handle
                EnableCompression(fileStream.SafeFileHandle);
            }
        }

        /// <summary>
        /// Enables NTFS compression on a given file.
        /// </summary>
        /// <param name="handle">Handle of file or directory</param>
        private static void EnableCompression(SafeFileHandle handle)
        {
            // Use DeviceIOControl with the FSCTL_SET_COMPRESSION code to compress the file and any future data added to the file.
            // FSCTL_SET_COMPRESSION is documented at http://msdn.microsoft.com/library/en-us/fileio/fs/fsctl_set_compression.asp

            // Pass 1 for COMPRESSION_FORMAT_DEFAULT
            short compressionFormat = 1;

            int BytesRetunred = 0;

            int Result =
                NativeMethods.DeviceIoControl(
                    handle,
                    NativeMethods.FsctlSetCompression,
                    ref compressionFormat,
                    sizeof(short),
                    IntPtr.Zero,
                    0,
                    ref BytesRetunred,
                    IntPtr.Zero);

            if (Result != 0)
            {
                Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
            }
        }

        public int GetFileSizeInKb(string fileName)
        {
            // Rounded to the nearest KB with ties to even: 1536 bytes is 1.5 and gives 2, 2560
            // bytes is 2.5 and also gives 2, 500 bytes gives 0.
            return (int)System.Math.Round((double)(new FileInfo(fileName).Length / 1024f));
        }

        public int CalculateTotalSizeInKb(string directoryPath)
        {
            int totalKbSize = 0;
            // Includes every file in all subdirectories; each file is rounded before summing, so
            // 100 files of 400 bytes each total 0 KB.
            string[] files = Directory.GetFiles(directoryPath, "*.*", SearchOption.AllDirectories);

            foreach (string file in files)
            {
                totalKbSize += this.GetFileSizeInKb(file);
            }
            return totalKbSize;
        }

        /// <summary>
        /// Creates or opens a file for writing UTF-8 encoded text.
        /// </summary>
        /// <param name="file">The file to be opened for writing.</param>
        /// <returns>A StreamWriter that writes to the specified file using UTF-8 encoding.</returns>
        public TextWriter CreateTextFile(string file)
        {

            // An existing file is truncated, not appended to.
            return File.CreateText(file);
        }

        /// <summary>
        /// Creates a StreamWriter that appends UTF-8 encoded text to an existing file,
        /// or to a new file if the specified file does not exist.
        /// </summary>
        /// <param name="file">The file the StreamWriter writes to.</param>
        /// <returns>A StreamWriter that writes to the specified file using UTF-8 encoding.</returns>
        public StreamWriter AppendTextToFile(string file)
        {
            return File.AppendText(file);
        }

        #endregion
    }
}
