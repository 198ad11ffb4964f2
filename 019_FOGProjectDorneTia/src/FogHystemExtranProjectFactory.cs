/*
 * Abstract factory that joins project creation, project type configuration and updater creation in
 * one base class. Subclasses must supply the project instance, the naming and type properties, the
 * license module, the template folder and the updater. The virtual members give overridable
 * defaults: fixed spatial reference codes, a HystemExtran help system and no sample data manager.
 */
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// This class provides tools for creating custom CalveNia instances.
    /// </summary>
    public abstract class FogHystemExtranProjectFactory : ICalveNiaFactory, ICalveNiaTypeConfiguration, ICalveNiaUpdaterFactory
    {
        #region Instatiation

        protected FogHystemExtranProjectFactory()
        {
        }

        #endregion Instatiation

        #region Project Instantiation

        public abstract ICalveNia InstantiateProject();

        #endregion

        #region Properties

        public abstract string Caption { get; }

        public abstract string Name { get; }

        public abstract IEnumerable<string> SynonimNames { get; }

        public abstract ProjectTypes ProjectType { get; }

        public abstract LicenseModuleType LicenseType { get; }

        public abstract string GdbTemplatesFolderName { get; }
        #endregion

        #region ICalveNiaTypeConfiguration

        public virtual int DefaultSpatialReferenceCode { get { return 4314; } }

        public virtual int DefaultMapSpatialReferenceCode { get { return 31492; } }

        /// <summary>
        /// Distance calculations default to the map spatial reference code. Overriding
        /// DefaultMapSpatialReferenceCode therefore also changes this value, unless this property
        /// is overridden as well.
        /// </summary>
        public virtual int DefaultDistanceSpatialReferenceCode { get { return DefaultMapSpatialReferenceCode; } }

        public virtual IHelpSystem CreateHelpSystem(IFogConfigurationManager configurationManager)
        {
            return new HystemExtranHelpSystem(configurationManager);
        }

        public virtual IExampleDataManager InitializeSampleDataManager()
        {
            // Returns null, so a project type that ships sample data has to override this method.
            return null;
        }

        #endregion

        #region ICalveNiaUpdaterFactory

        public abstract ICalveNiaUpdator CreateUpdater(ICalveNia project, ApplicationContext applicationContext);

        #endregion
    }
}
