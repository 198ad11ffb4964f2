using System.IO;
using FOG.License.Properties;
using FOG.Interfaces;

namespace FOG.License
{
  /// <summary>
  /// Describes location of the license file.
  /// </summary>
  public abstract class DemoCopyBasedLicenseFileLocator : LicenseFileLocator
  {
    #region Properties

    /// <summary>
    /// Gets demo license file name with extension. License file is stored under this name when demo license is prepared.
    /// </summary>
    public abstract string DemoLicenseFileName
    {
      get;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Initialized the file locator.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();
      // base.Initialize runs first because ChooseAvailableDefaultFile needs DefaultLocalFilePath.
      // Both files share the same default folder.
      DefaultLocalDemoFilePath = Path.Combine(LocateDefaultLicenseFolderPath(), DemoLicenseFileName);
      ChooseAvailableDefaultFile();
    }

    /// <summary>
    /// Chooses whether to use standard or demo license file as a default license file.
    /// </summary>
    protected void ChooseAvailableDefaultFile()
    {
      // The regular file takes priority over the demo file. If neither exists, LicenseFilePath
      // keeps whatever value it had before.
      if (HasDefaultLicenseFile())
      {
        LicenseFilePath = DefaultLocalFilePath;
      }
      else if (HasDefaultDemoLicenseFile())
      {
        LicenseFilePath = DefaultLocalDemoFilePath;
      }
    }

    /// <summary>
    /// Gets file path for arbitrary demo license file.
    /// </summary>
    protected string DefaultLocalDemoFilePath
    {
      get;
      set;
    }
    /// <summary>
    /// Determines whether local demo license file exists.
    /// </summary>
    public bool HasDefaultDemoLicenseFile()
    {
      return HasFile(DefaultLocalDemoFilePath);
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    protected DemoCopyBasedLicenseFileLocator()
    {
    }
    #endregion
  }
}
