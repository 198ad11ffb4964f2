/*
 * Base for application objects: the constructor reads the ArcGIS framework assembly's version into
 * ArcMapVersion and turns strict project version validation on. Derived classes set the
 * description and application version and supply the about and update actions.
 */
using System;
using System.Reflection;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;

using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.ApplicationManagement
{
  public abstract class AbstractApplication : IFogApplication
  {
    protected AbstractApplication()
    {
      this.DeriveArcMapVersion();
      this.IsStrictProjectVersionValidation = true;
    }

    #region "IFogApplication Members"

    public IFogApplicationDescription Description
    {
      get;
      protected set;
    }

    public System.Version ApplicationVersion
    {
      get;
      protected set;
    }

    public System.Version ArcMapVersion
    {
      get;
      private set;
    }

    public bool IsStrictProjectVersionValidation
    {
      get;
      protected set;
    }

    public abstract void ShowAbout(IFogExtension extension);

    public abstract void CheckForApplicationUpdates();

    #endregion

    #region Helpers

    private void DeriveArcMapVersion()
    {
      // The version comes from the full name of the assembly that defines IApplication, so it
      // reflects the ArcGIS assembly that is loaded.
      AssemblyName arcMapAN = new AssemblyName(typeof(ESRI.ArcGIS.Framework.IApplication).Assembly.FullName);
      this.ArcMapVersion = arcMapAN.Version;
    }

    #endregion
  }
}
