using System;
using System.IO;
using FOG.License.Properties;
using Microsoft.Win32;

namespace FOG.License
{
  /// <summary>
  /// Describes location of the license file.
  /// </summary>
  public abstract class LicenseFileLocator
  {
    #region Constants

    /// <summary>
    /// Name of the sub folder in the application directory where readonly version of the license file is stored.
    /// </summary>
    private const string READONLY_LICENSE_SUBFOLDER = "License";

    #endregion

    #region Properties

    /// <summary>
    /// Defines default location for storing writable license file.
    /// </summary>
    protected abstract string DefaultLocalDataSubLocation
    {
      // A relative path, combined under the machine-wide CommonApplicationData folder.
      get;
    }

    /// <summary>
    /// Gets local license file name with extension.
    /// </summary>
    public abstract string LicenseFileName
    {
      get;
    }

    /// <summary>
    /// Gets or sets currently chosen license file path.
    /// </summary>
    public string LicenseFilePath
    {
      // Null until a subclass or caller sets it. HasLicenseFile returns false while it is null or
      // empty.
      get;
      set;
    }

    /// <summary>
    /// Gets/Sets default local file path.
    /// </summary>
    protected string DefaultLocalFilePath
    {
      // Set by Initialize and null before it runs.
      get;
      set;
    }

    /// <summary>
    /// Gets a directory path containing the default local file.
    /// </summary>
    public string DefaultLicenseDirectoryPath
    {
      get
      {
        // Path.GetDirectoryName returns null for null input, so this is null before Initialize.
        return Path.GetDirectoryName(DefaultLocalFilePath);
      }
    }

    /// <summary>
    /// Determines whether license file exists locally.
    /// </summary>
    public bool HasLicenseFile()
    {
      return HasFile(LicenseFilePath);
    }

    /// <summary>
    /// Determines whether local license file exists.
    /// </summary>
    public bool HasDefaultLicenseFile()
    {
      return HasFile(DefaultLocalFilePath);
    }

    #endregion

    #region Methods
    /// <summary>
    /// Updates the currently chosen license location.
    /// </summary>
    /// <returns>Result of the update.</returns>
    public abstract bool UpdateCurrentLicenseLocation();

    /// <summary>
    /// Initialized the file locator.
    /// </summary>
    public virtual void Initialize()
    {
      // Initialize must run before any of the default-path members are used.
      DefaultLocalFilePath = Path.Combine(LocateDefaultLicenseFolderPath(), LicenseFileName);
    }

    /// <summary>
    /// Checks whether current license file exists.
    /// </summary>
    /// <returns>True if license file exists. False otherwise.</returns>
    protected bool HasFile(string filePath)
    {
      // Null or empty paths return false without touching the disk. File.Exists also returns false
      // for invalid or inaccessible paths.
      return !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
    }

    /// <summary>
    /// Gets default license folder path.
    /// </summary>
    /// <returns>Default license folder path.</returns>
    protected string LocateDefaultLicenseFolderPath()
    {
      try
      {
        // A machine-wide folder, so every user on the machine shares the same default licence.
        string commonApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        string defaultLicenseFolder = Path.Combine(commonApplicationDataFolder, DefaultLocalDataSubLocation);
        return defaultLicenseFolder;
      }
      catch (Exception e)
      {
        // Any failure is rethrown as a LicenseException so that callers handle a single exception
        // type.
        throw new LicenseException(Resources.CANT_FIND_LICENSE_IN_REGISTRY, e);
      }
    }

    /// <summary>
    /// Gets default readonly license folder path.
    /// </summary>
    /// <param name="registryKeyPath">Path to arbitrary registry key that contains folder path info.</param>
    /// <returns>Readonly license folder path.</returns>
    protected static string LocateReadonlyLicenseFolderPath(string registryKeyPath)
    {
      try
      {
        // Reads "Install path" under HKLM. A value that is not a string becomes null through the
        // as cast.
        var registryFolderPath = RegistryUtilities.GetValue(RegistryHive.LocalMachine, registryKeyPath, "Install path") as string;
        if (string.IsNullOrEmpty(registryFolderPath))
        {
          // Appends the key and value name, e.g. " (key:Install path)", so the missing entry can
          // be identified.
          throw new LicenseException(Resources.CANT_FIND_LICENSE_IN_REGISTRY + string.Format(" ({0}:{1})", registryKeyPath, "Install path"));
        }
        // The read-only copy lives in the "License" subfolder of the install path.
        string defaultLicenseFolder = Path.Combine(registryFolderPath, READONLY_LICENSE_SUBFOLDER);
        return defaultLicenseFolder;
      }
      catch (LicenseException)
      {
        // Rethrows this method's own exception unchanged so the generic catch below does not wrap
        // it a second time.
        throw;
      }
      catch (Exception e)
      {
        throw new LicenseException(Resources.CANT_FIND_LICENSE_IN_REGISTRY, e);
      }
    }
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    protected LicenseFileLocator()
    {
    }
    #endregion
  }
}
