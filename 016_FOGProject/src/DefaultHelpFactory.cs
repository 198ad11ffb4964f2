/*
 * Builds one help system per configured project type, keyed by that type, plus a fallback entry
 * under ProjectTypes.None, and hands out the one matching the repository's current project.
 * Instantiate constructs the factory, stores it in the static Instance and initializes every help
 * system, logging failures through Trace instead of throwing. Current resolves a type from the
 * current project. With no project it uses ProjectsGW under a German UI culture when that entry
 * exists, and None otherwise. Lookup goes through the dictionary indexer, so a type with no entry
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using System.Globalization;
using System.Diagnostics;
using System.Linq;

namespace FOG.Project
{
    public class DefaultHelpFactory : IHelpFactory
    {
        private DefaultHelpFactory(ICalveNiaRepository projectRepository, IFogConfigurationManager configurationManager)
        {
            this.m_projectRepository = projectRepository;
            this.m_configurationManager = configurationManager;

            // Each configuration adds one entry, and Dictionary.Add throws ArgumentException if
            // two configurations report the same ProjectType.
            foreach (ICalveNiaTypeConfiguration projectType in configurationManager.AvailableProjectTypeConfigurations)
            {
                this.HelpSystems.Add(projectType.ProjectType, projectType.CreateHelpSystem(this.m_configurationManager));
            }

            // Runs after the loop so the None entry is added last. ProjectsGW is tried before
            // ProjectsGIS.
            this.AssignDefaultHelpSystem(ProjectTypes.ProjectsGW, ProjectTypes.ProjectsGIS);
        }
        /// <summary>
        /// Assigns the help system used when no project type applies
        /// </summary>
        /// <param name="defaultTypeSequence"></param>
        private void AssignDefaultHelpSystem(params ProjectTypes[] defaultTypeSequence)
        {
            ICalveNiaTypeConfiguration defaultProjectTypeConfiguration = null;
            // The first type with a non-null configuration wins. For example, if GW has none and
            // GIS has one, GIS becomes the default.
            foreach (ProjectTypes type in defaultTypeSequence)
            {
                defaultProjectTypeConfiguration = this.m_configurationManager.GetProjectTypeConfiguration(type);
                if (defaultProjectTypeConfiguration != null)
                {
                    break;
                }
            }

            // fall back to any existing config

            if (defaultProjectTypeConfiguration == null)
            {
                // FirstOrDefault yields null when no configurations are available.
                defaultProjectTypeConfiguration = this.m_configurationManager.AvailableProjectTypeConfigurations.FirstOrDefault();
            }

            // With no configuration at all, None gets no entry, so a null project outside a German
            // culture makes Current throw.
            if (defaultProjectTypeConfiguration != null)
            {
                this.HelpSystems.Add(ProjectTypes.None, defaultProjectTypeConfiguration.CreateHelpSystem(this.m_configurationManager));
            }
        }

        public static IHelpFactory Instantiate(ICalveNiaRepository projectRepository, IFogConfigurationManager configurationManager)
        {
            // Each call replaces the static Instance with a new factory.
            Instance = new DefaultHelpFactory(projectRepository, configurationManager);

            ((DefaultHelpFactory)Instance).InitializeSilent();
            return Instance;
        }

        public static IHelpFactory Instance { get; private set; }
        /// <summary>
        /// Does not throw
        /// </summary>
        public void InitializeSilent()
        {
            foreach (IHelpSystem system in this.HelpSystems.Values)
            {
                // The try sits inside the loop, so one failing system does not stop the rest from
                // initializing.
                try
                {
                    system.Initialize();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
                
            }
        }

        private IHelpSystem GetHelpForProject(ICalveNia project)
        {
            ProjectTypes projectType = this.GetProjectTypeForHelp(project);

            return this.HelpSystems[projectType];
        }

        private ProjectTypes GetProjectTypeForHelp(ICalveNia project)
        {
            if (project != null)
            {
                return project.ProjectType;
            }
            else
            {
                // default type for the current culture
                return CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "de" && this.HelpSystems.ContainsKey(ProjectTypes.ProjectsGW)
                    ? ProjectTypes.ProjectsGW
                    : ProjectTypes.None;
            }
        }

        public IHelpSystem Current { get { return this.GetHelpForProject(this.CurrentProject); } }

        /// <summary>
        /// Current project or null
        /// </summary>
        private ICalveNia CurrentProject
        {
            get
            {
                // A null repository gives a null project, which sends the lookup to the
                // culture-based default.
                return m_projectRepository == null ? null : ((IFOGRepository)this.m_projectRepository).CurrentProject;
            }
        }

        #region fields

        ICalveNiaRepository m_projectRepository;
        IFogConfigurationManager m_configurationManager;

        IDictionary<ProjectTypes, IHelpSystem> HelpSystems = new Dictionary<ProjectTypes, IHelpSystem>();

        #endregion
    }
}
