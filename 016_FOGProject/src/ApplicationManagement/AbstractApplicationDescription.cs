/*
 * Base for application descriptions: the application name is a shared resource value and the
 * product name appends a resource suffix to it. Derived classes supply the description text and
 * set the program-data subpath and the registry key path.
 */
using FOG.Interfaces;

namespace FOG.Project.ApplicationManagement
{
  public abstract class AbstractApplicationDescription : IFogApplicationDescription
  {
    public const string GALROVEL_APPLICATION_CONTRACT_NAME = "Galrovel App";
    public const string EVDANIA_APPLICATION_CONTRACT_NAME = "Evdania App";

    public const string ARCGIS_VERSION_10 = "10";
    public const string ARCGIS_VERSION_9_3 = "9.3";

    private static readonly string FOG_INVARIANT_NAME = FOG.Common.Properties.Resources.FOG_INVARIANT_NAME;

    public abstract string ApplicationDescription { get; }

    public static string ApplicationName
    {
      get
      {
        return AbstractApplicationDescription.FOG_INVARIANT_NAME;
      }
    }

    public string ProductName
    {
      get
      {
        return ApplicationName + " " + FOG.Common.Properties.Resources.EXTENSION_NAME_SUFFIX;
      }
    }

    #region IFogApplicationDescription Members

    /// <summary>
    /// Explicit interface member that returns the same static name, so every description reports
    /// one application name whatever its subclass.
    /// </summary>
    string IFogApplicationDescription.ApplicationName
    {
      get
      {
        return AbstractApplicationDescription.ApplicationName;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public string CommonProgramDataSubpath { get; protected set; }

    [System.Xml.Serialization.XmlIgnore]
    public string RegistryKeyPath { get; protected set; }

    #endregion
  }
}
