using System.Diagnostics;

using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Project;
using FOG.Project.Structure;
using FOG.Project.FOG4Epanet.DataTransferWizard;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Class representing a water distribution project
    /// </summary>
    [DebuggerDisplay("{ProjectType} project | {ProjectPath}")]
    public sealed class EpanetProject : CalveNia
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EpanetProject()
        {
            ProjectType = ProjectTypes.FOG4Epanet;
        }

        /// <summary>
        /// Create and open a structure set
        /// </summary>
        /// <returns>Structure containing the datasets</returns>
        protected override FogStructure CreateStructure()
        {
            // The database workspace is opened before the structure is returned, so callers always
            // get a structure ready for dataset access.
            var structure = new EpanetStructure(this);
            structure.OpenDatabaseWorkspace();
            return structure;
        }

        /// <summary>
        /// Update the UI culture to the culture associated with this project
        /// </summary>
        public override void UpdateProjectUiCulture()
        {
            // Resources.Culture is static, so this sets the culture for every user of these
            // resources, not just this project instance.
            FOG.Project.FOG4Epanet.Properties.Resources.Culture =
                Common.FogCultureProvider.GetUiCultureForProject(ProjectTypes.FOG4Epanet);
        }

        /// <summary>
        /// Get the data transferer for this project
        /// </summary>
        public override ICalveNiaDataImporter DataTransferer
        {
            get
            {
                // A fresh importer and name list are built on each get, so adding catchments never
                // accumulates in an earlier list.
                var structureNames = Structure.GetElementNamesByClassType(ObjectClassType.DirectConnect); // all direct connects
                structureNames.Add(FOG.Interfaces.StructureConstants.Catchments.ELEMENT_NAME); // catchments
                return new EpanetProjectDataImporter()
                {
                    Project = this,
                    StructureNames = structureNames,
                    SiteNames = new string[] 
                    { 
                        EpanetStructureConstants.Meters.ELEMENT_NAME,
                        EpanetStructureConstants.Industries.ELEMENT_NAME,
                        EpanetStructureConstants.Populations.ELEMENT_NAME
                    }
                };
            }
        }

        /// <summary>
        /// Create the project cutter
        /// </summary>
        /// <returns>Project cutter</returns>
        protected override CalveNiaContentCutter CreateProjectCutter()
        {
            return new EpanetProjectContentCutter() { SourceProject = this };
        }

        /// <summary>
        /// Gets the gui configuration for this project
        /// </summary>
        public override ICalveNiaGuiConfiguration GuiConfiguration
        {
            get
            {
                // Created lazily on first access and then cached, so every caller shares the same
                // configuration instance.
                if (m_guiConfiguration == null)
                {
                    m_guiConfiguration = new EpanetProjectGuiConfiguration(this);
                }
                return m_guiConfiguration;
            }
        }

        /// <summary>
        /// Creates a project specific settings manager
        /// </summary>
        /// <returns>IFogSettingsManager</returns>
        protected override IFogSettingsManager CreateProjectSpecificSettingsManager()
        {
            return new EpanetSettingsManager(this);
        }
    }
}
