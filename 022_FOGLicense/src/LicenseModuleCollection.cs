using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.License
{
  /// <summary>
  /// Collection of license modules keyed by their type.
  /// </summary>
  public class LicenseModuleCollection
  {
    #region Fields

    /// <summary>
    /// Holds at most one module per type.
    /// </summary>
    private readonly Dictionary<LicenseModuleType, LicenseModule> m_modules = new Dictionary<LicenseModuleType, LicenseModule>();

    #endregion

    #region Methods

    #region Public interface

    /// <summary>
    /// Adds an external module into provider-specific ones. It allows third party to extend the list arbitrarily. 
    /// Also, it allows to alter predefined modules with given type.
    /// </summary>
    /// <param name="module">Module to add.</param>
    public void Add(LicenseModule module)
    {
      // A second module of the same type replaces the first one, and a null module throws
      // NullReferenceException.
      m_modules[module.ModuleType] = module;
    }

    /// <summary>
    /// Gets the license module internal name.
    /// </summary>
    /// <param name="moduleType">Type of the clone to provide name for.</param>
    /// <returns>Module name for the specified module type.</returns>
    /// <remarks>
    /// This function is useful for determining the proper license module to use within its actual domain without any universal constants for licensing in source code
    /// of the application library.
    /// </remarks>
    public LicenseModule this[LicenseModuleType moduleType]
    {
      get
      {
        LicenseModule module;
        // An unknown type yields null instead of throwing, so callers must check for null.
        m_modules.TryGetValue(moduleType, out module);
        return module;
      }
    }

    #endregion
    #endregion
  }
}
