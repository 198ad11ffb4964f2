/*
 * Dialog that sets the import wizard help code and, when given a project, keeps it along with an
 * application context built from its structure's application.
 */
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Interfaces;
using System.Collections.Generic;

namespace FOG.Project.DataTransfer
{
	public class ImportWizardDialog : StandardApplicationDialog
	{
		protected ICalveNia m_project;
		protected ApplicationContext m_appContext;
		
		public ImportWizardDialog(FOG.Interfaces.ICalveNia project, IEnumerable<string> structureNames, IEnumerable<string> siteNames)
			: this()
		{
			m_project = project;
			m_appContext = new ApplicationContext(m_project.Structure.Application);
		}

		public ImportWizardDialog()
		{
			DialogHelpCode = FogHelpCodes.IMPORT_WIZARD;
		}
	}
}
