using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Template;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Represents a FOG EPANET project factory.
	/// </summary>
	[Export(typeof(ICalveNiaFactory))]
	public class FogEpanetProjectFactory : ICalveNiaFactory, ICalveNiaTypeConfiguration, ICalveNiaUpdaterFactory
	{
		#region Instanciating

		/// <summary>
		/// Insantiates an empty project.
		/// </summary>
		/// <returns>The instantiated project.</returns>
		public ICalveNia InstantiateProject()
		{
			return new EpanetProject { Factory = this };
		}

		/// <summary>
		/// The EPANET project type has no sample data.
		/// </summary>
		public IExampleDataManager InitializeSampleDataManager()
		{
			return null;
		}
		#endregion

		#region Updater creation

		/// <summary>
		/// Creates updater for project of FOG EPANET type.
		/// </summary>
		/// <param name="project">The project to create updater for.</param>
		/// <param name="applicationContext">Current application context.</param>
		/// <returns>Created updater.</returns>
		public ICalveNiaUpdator CreateUpdater(
			ICalveNia project, ApplicationContext applicationContext)
		{
			if (project == null)
				throw new ArgumentNullException("project");
			if (applicationContext == null)
				throw new ArgumentNullException("applicationContext");
			// Only Epanet projects are accepted; any other project type is rejected as out of
			// range.
			var edb = project as EpanetProject;
			if (edb == null)
				throw new ArgumentOutOfRangeException("project");

			var cm = project.ConfigurationManager;
			var updater =
				new SimpleProjectUpdater
				{
					TemplateDataset = new CalveNiaTemplateDataset(string.Empty, string.Empty) { ConfigurationManager = cm },
					RepositoryLayout = new FogRepositoryDescription(cm.Extension.ApplicationDescription),
					ProjectContext = new InternalProjectUpdaterProjectContext(cm.Extension.FogApplication)
					{
						Context = applicationContext
					}
				};
			return updater;
		}

		#endregion

		#region Project type configuration

		/// <summary>
		///     Caption of CalveNia of EPANET type.
		/// </summary>
		public string Caption
		{
			get { return Resources.EPANET_PROJECT_NAME; }
		}

		/// <summary>
		///     Name of CalveNia of EPANET type.
		/// </summary>
		public string Name
		{
			// Fixed identifier of the project type, separate from the localized caption.
			get { return "Epanet"; }
		}

		/// <summary>
		///     Synonim names for CalveNia of EPANET type.
		/// </summary>
		public IEnumerable<string> SynonimNames
		{
			// A new empty list on every call; this type has no synonyms.
			get { return new List<string>(); }
		}

		/// <summary>
		///     Project type of EPANET type project.
		/// </summary>
		public ProjectTypes ProjectType
		{
			get { return ProjectTypes.Epanet; }
		}

		/// <summary>
		///     License code of EPANET type project.
		/// </summary>
		public LicenseModuleType LicenseType
		{
			get { return LicenseModuleType.Epanet; }
		}

		/// <summary>
		///     File GDB Templates subfolder name of of EPANET type project.
		/// </summary>
		public string GdbTemplatesFolderName
		{
			// Must match the folder that holds the file GDB templates for this project type.
			get { return "Epanet"; }
		}

		/// <summary>
		///     Default spatial reference factory system code for the internal table of model settings.
		/// </summary>
		public int DefaultSpatialReferenceCode
		{
			// Geographic WGS 1984 is used for the internal model-settings table.
			get { return (int)ESRI.ArcGIS.Geometry.esriSRGeoCSType.esriSRGeoCS_WGS1984; }
		}

		/// <summary>
		///     Default Map (i.e. FOG.Model) spatial reference factory system code.
		/// </summary>
		public int DefaultMapSpatialReferenceCode
		{
			// UTM zone 33N on WGS 1984 is the default projected system for the map.
			get { return (int)ESRI.ArcGIS.Geometry.esriSRProjCSType.esriSRProjCS_WGS1984UTM_33N; }
		}

		/// <summary>
		///     Default distance spatial reference factory system code.
		/// </summary>
		public int DefaultDistanceSpatialReferenceCode
		{
			// Distances use the same projected system as the map.
			get { return DefaultMapSpatialReferenceCode; }
		}

		/// <summary>
		/// Creates the help system for the epanet type of project.
		/// </summary>
		/// <param name="configurationManager">The look-up configuration manager.</param>
		/// <returns>Created help system.</returns>
		public IHelpSystem CreateHelpSystem(IFogConfigurationManager configurationManager)
		{
		  return new EpanetHelpSystem(configurationManager);
		}

		#endregion
	}
}
