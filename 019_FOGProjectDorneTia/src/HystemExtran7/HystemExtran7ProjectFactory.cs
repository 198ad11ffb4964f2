/*
 * Registers HystemExtran 7 as a project type by exporting an ICalveNiaFactory through MEF. It
 * supplies the type's names, project type and license module, and it creates both the project and
 * its updater. The updater gets its template dataset, repository layout and project context from
 * the project's configuration manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Template;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The HystemExtran 7 project type, found by the project management in CalveNia*.dll.
    /// </summary>
    [Export(typeof(ICalveNiaFactory))]
    public class HystemExtran7ProjectFactory : FogHystemExtranProjectFactory
    {
        /// <summary>
        /// The type's fixed name: the metadata engine value and the templates folder.
        /// </summary>
        public const string PROJECT_TYPE_NAME = "HystemExtran7";

        public override ICalveNia InstantiateProject()
        {
            // Links the new project back to this factory.
            return new HystemExtran7Project { Factory = this };
        }

        public override string Caption
        {
            get { return DorneTiaResources.HYSTEM_EXTRAN_PROJECT_NAME; }
        }

        public override string Name
        {
            get { return PROJECT_TYPE_NAME; }
        }

        /// <summary>
        /// The type has no synonyms; every call returns a new empty list.
        /// </summary>
        public override IEnumerable<string> SynonimNames
        {
            get { return new List<string>(); }
        }

        public override ProjectTypes ProjectType
        {
            get { return ProjectTypes.HystemExtran7; }
        }

        public override LicenseModuleType LicenseType
        {
            get { return LicenseModuleType.HystemExtran; }
        }

        /// <summary>
        /// The templates folder has the same name as the type.
        /// </summary>
        public override string GdbTemplatesFolderName
        {
            get { return PROJECT_TYPE_NAME; }
        }

        /// <summary>
        /// The update takes missing datasets from this type's template.
        /// </summary>
        public override ICalveNiaUpdator CreateUpdater(ICalveNia project, ApplicationContext applicationContext)
        {
            // Both arguments are required. A project of any other type is rejected as out of
            // range, because the template named by PROJECT_TYPE_NAME belongs to this type only.
            if (project == null)
                throw new ArgumentNullException("project");
            if (applicationContext == null)
                throw new ArgumentNullException("applicationContext");
            if (!(project is HystemExtran7Project))
                throw new ArgumentOutOfRangeException("project");

            // Every part of the updater comes from this configuration manager; applicationContext
            // goes only to the project context.
            var cm = project.ConfigurationManager;
            return new SimpleProjectUpdater
                   {
                       TemplateDataset = new CalveNiaTemplateDataset(PROJECT_TYPE_NAME, Caption) { ConfigurationManager = cm },
                       RepositoryLayout = new FogRepositoryDescription(cm.Extension.ApplicationDescription),
                       ProjectContext = new InternalProjectUpdaterProjectContext(cm.Extension.FogApplication)
                                        {
                                            Context = applicationContext
                                        }
                   };
        }
    }
}
