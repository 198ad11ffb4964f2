using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.FOG4Epanet.DataTransferWizard;
using FOG.Project.FOG4Epanet.Project;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Structure;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// EPANET project type in FOG
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{ProjectType} project | {ProjectPath}")]
    public sealed class FOGEpanetProject : CalveNia
    {
        /// <summary>
        /// Create new instance of CalveNia
        /// </summary>
        public FOGEpanetProject()
        {
            // The project type is fixed at construction, so the base class sees an Epanet project
            // before any structure, cutter or settings manager is created.
            ProjectType = ProjectTypes.Epanet;
        }

        #region Overridden members of Project

        /// <summary>
        /// Corrects the ui culture.
        /// </summary>
        public override void UpdateProjectUiCulture()
        {
            // Resource lookups in this assembly use the culture chosen for Epanet projects,
            // independent of other project types loaded in the same session.
            Properties.Resources.Culture = FogCultureProvider.GetUiCultureForProject(ProjectTypes.Epanet);
        }

        /// <summary>
        /// Gets the data transferer.
        /// </summary>
        /// <value>The data transferer.</value>
        public override ICalveNiaDataImporter DataTransferer
        {
            get
            {
                // A fresh importer is built on every get, so the list is re-read from the
                // structure each time and the catchments name added here never accumulates across
                // calls.
                IList<string> structureNames = Structure.GetElementNamesByClassType(ObjectClassType.StructureClass);
                // Catchments is appended to the structure class names so it is transferred with
                // them even when the structure does not report it as a structure class.
                structureNames.Add(StructureConstants.Catchments.ELEMENT_NAME);

                return new EpanetProjectDataImporter()
                {
                    Project = this,
                    StructureNames = structureNames,
                    SiteNames = new[] 
                    { 
                        EpanetStructureConstants.Meters.ELEMENT_NAME,
                        EpanetStructureConstants.Industries.ELEMENT_NAME,
                        EpanetStructureConstants.Populations.ELEMENT_NAME
                    }
                };
            }
        }

        /// <summary>
        /// Creates the project specific data structure.
        /// </summary>
        /// <returns>System specific data structure manager.</returns>
        protected override FogStructure CreateStructure()
        {
            var result = new EpanetStructure(this);
            // The workspace is opened before the structure is returned, so callers can use its
            // tables straight away.
            result.OpenDatabaseWorkspace();
            return result;
        }

        /// <summary>
        /// Creates the project cutter, which is responsible for cutting data for project buffer.
        /// </summary>
        /// <returns>Project cutter.</returns>
        protected override CalveNiaContentCutter CreateProjectCutter()
        {
            return new EpanetProjectContentCutter() { SourceProject = this };
        }

        /// <summary>
        /// Gets the project specific GUI configuration
        /// </summary>
        /// <value>The GUI configuration.</value>
        public override ICalveNiaGuiConfiguration GuiConfiguration
        {
            // The GUI configuration is created once on first access and reused afterwards.
            get { return m_guiConfiguration ?? (m_guiConfiguration = new EpanetProjectGuiConfiguration(this)); }
        }

        /// <summary>
        /// Creates the project specific settings manager.
        /// </summary>
        /// <returns>FOG specific settings manager.</returns>
        protected override IFogSettingsManager CreateProjectSpecificSettingsManager()
        {
            return new EpanetSettingsManager(this);
        }

        #endregion
    }
}
