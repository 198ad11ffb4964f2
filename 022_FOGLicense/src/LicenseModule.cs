using FOG.Interfaces;

namespace FOG.License
{
  /// <summary>
  /// Describes permission of application to simultaneously use arbitrary application within some environment.
  /// </summary>
  /// <remarks>
  /// This class is provided to hide internal license manager entity and thus prevent licensing logic to be dependent on considered provider.
  /// </remarks>
  public class LicenseModule
  {
    #region Constructors & Destructor

    /// <summary>
    /// Creates a new instance of the LicenseModule class.
    /// </summary>
    /// <param name="moduleType">Type of the license module</param>
    /// <param name="internalModuleName">Module name used by the internal license manager</param>
    public LicenseModule(LicenseModuleType moduleType, string internalModuleName)
    {
      // Both values are fixed at construction, and the private setters keep the module unchanged
      // afterwards. Neither argument is checked for null.
      ModuleType = moduleType;
      InternalModuleName = internalModuleName;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets type of the license module.
    /// </summary>
    public LicenseModuleType ModuleType
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets internal module name.
    /// </summary>
    public string InternalModuleName
    {
      get;
      private set;
    }

    #endregion
  }
}
