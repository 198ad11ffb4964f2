using System;
using System.IO;
using FOG.License.Properties;
using FOG.Interfaces;

namespace FOG.License
{
  /// <summary>
  /// Describes location of the license file.
  /// </summary>
  public abstract class ReadonlyPrototypeBasedLicenseFileLocator : LicenseFileLocator
  {
    #region Properties
    /// <summary>
    /// Registry key path intended to describe installation path for the readonly resources described by this object.
    /// </summary>
    private string RegistryKeyPath
    {
      get;
      set;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="registryKeyPath">Registry key path containing alternative install path value for any arbitrary product</param>
    protected ReadonlyPrototypeBasedLicenseFileLocator(string registryKeyPath)
    {
      // Only stored here. The registry is not read until Initialize.
      RegistryKeyPath = registryKeyPath;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Initialized the file locator.
    /// </summary>
    public override void Initialize()
    {
      // base.Initialize must come first so that DefaultLocalFilePath is set before any restore.
      base.Initialize();

      // Throws LicenseException when "Install path" is missing, so Initialize stops instead of
      // carrying on without a read-only path.
      ReadonlyFilePath = Path.Combine(LocateReadonlyLicenseFolderPath(RegistryKeyPath), LicenseFileName);
      if (HasReadonlyLicenseFile() && !HasDefaultLicenseFile())
      {
        // Read only files are prototypes for locally stored ones. It means we need to check if we could restore our local copy becaus it does not exist.
        RestoreDefaultLocalLicense();
      }
      // This line is required for read only file to take some effect.
      LicenseFilePath = DefaultLocalFilePath;
    }

    /// <summary>
    /// Gets readonly file path.
    /// </summary>
    protected string ReadonlyFilePath
    {
      get;
      set;
    }

    /// <summary>
    /// Determines whether readonly license file exists.
    /// </summary>
    public bool HasReadonlyLicenseFile()
    {
      return HasFile(ReadonlyFilePath);
    }

    /// <summary>
    /// Verifies that read only license could be used to restore local copy.
    /// </summary>
    protected void ValidateReadOnlyBackupPath()
    {
      if (!HasReadonlyLicenseFile())
      {
        throw new InvalidOperationException(Resources.NO_BACKUP_LICENSE_FILE);
      }
    }

    /// <summary>
    /// Verifies that local license file is not yet defined because otherwise can be unintentionally overwritten.
    /// </summary>
    protected void ValidateDefaultLocalLicensePath()
    {
      if (HasDefaultLicenseFile())
      {
        throw new InvalidOperationException(Resources.DEFAULT_LICENSE_FILE_EXISTS);
      }
    }

    /// <summary>
    /// Restores default local license from the readonly license.
    /// </summary>
    public void RestoreDefaultLocalLicense()
    {
      // Both checks run before any directory is created or file copied, so a failed check leaves
      // the disk untouched. Both throw InvalidOperationException, not LicenseException.
      ValidateReadOnlyBackupPath();
      ValidateDefaultLocalLicensePath();
      CreateDerectoryIfNecessary(Path.GetDirectoryName(DefaultLocalFilePath));
      // File.Copy without overwrite throws IOException if the target appears after the check.
      File.Copy(ReadonlyFilePath, DefaultLocalFilePath);
      MakeDefaultLocalFileWritable();
    }

    /// <summary>
    /// Creates the directory together with its missing parent directories.
    /// </summary>
    /// <param name="path">Directory path to create.</param>
    private void CreateDerectoryIfNecessary(string path)
    {
      // Some protectors produce the output file path without directories - we have to ensure that everything is fine until the next phase.
      if (string.IsNullOrEmpty(path))
      {
        // Recursion ends here when GetDirectoryName returns null, such as at a root or for a bare
        // file name.
        return;
      }

      // We can nevew consider absolutely absent folder within the path.
      if (!Directory.Exists(path))
      {
        // Parents are created first, so the chain is built from the root downward.
        CreateDerectoryIfNecessary(Path.GetDirectoryName(path));
        Directory.CreateDirectory(path);
      }
    }

    /// <summary>
    /// Makes default local file writable by clearing ReadOnly attribute.
    /// </summary>
    private void MakeDefaultLocalFileWritable()
    {
      // When file is recently copied, it has the readonly flag preserved.
      var fileInfo = new FileInfo(DefaultLocalFilePath);
      if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
      {
        // Subtracting the flag is only correct because the check above guarantees it is set.
        // Otherwise the subtraction would alter other attribute bits.
        fileInfo.Attributes -= FileAttributes.ReadOnly;
      }
    }
    #endregion
  }
}
