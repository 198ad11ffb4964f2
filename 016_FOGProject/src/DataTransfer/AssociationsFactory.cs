using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// Common associations factory for table based data sources.
	/// </summary>
	public abstract class AssociationsFactory : IAssociationsFactory
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AssociationsFactory"/> class.
		/// </summary>
		/// <param name="structure">The structure.</param>
		protected AssociationsFactory(IFogStructure structure)
		{
			Structure = structure;
			m_tableAssotiations = new Dictionary<string, ITableAssociations>();
			// The pre-validator is created once and shares this factory's structure.
			PreValidator = new SmartImportPreValidator { Structure = Structure };
		}

		/// <summary>
		/// Gets or sets the structure.
		/// </summary>
		/// <value>
		/// The structure.
		/// </value>
		protected IFogStructure Structure { get; private set; }

		/// <summary>
		/// Gets or sets the pre validator.
		/// </summary>
		/// <value>
		/// The pre validator.
		/// </value>
		protected SmartImportPreValidator PreValidator { get; set; }

		/// <summary>
		/// Gets the associations of the specified table, creating them if they do not exist yet.
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		public virtual ITableAssociations this[string tableName]
		{
			get
			{
				// Reading an unknown table creates an association with ContentType 31 and caches
				// it. A later AddAssociation for that name is then ignored.
				if (m_tableAssotiations.ContainsKey(tableName))
				{
					return m_tableAssotiations[tableName];
				}
				else
				{
					var item = new TableAssociations(tableName, Structure) { ContentType = 31 };
					m_tableAssotiations.Add(tableName, item);
					return item;
				}
			}
		}

		/// <summary>
		/// Adds the association.
		/// </summary>
		/// <param name="assotiations">The assotiations.</param>
		public void AddAssociation(ITableAssociations assotiations)
		{
			// Associations are keyed by the target element's InternalName, so TargetElement must
			// be an IFogDataLayerSet. The first association stored for a name wins.
			var tblName = ((IFogDataLayerSet)assotiations.TargetElement).InternalName;
			if (!m_tableAssotiations.ContainsKey(tblName))
			{
				m_tableAssotiations.Add(tblName, assotiations);
			}
		}

		protected IDictionary<string, ITableAssociations> m_tableAssotiations;
		protected List<string> m_errorList;
		private SmartImporter m_smartImporter;

		/// <summary>
		/// Instantiate an importer instance
		/// </summary>
		protected abstract SmartImporter InstantiateImporter();

		/// <summary>
		/// Gets the smart importer instance.
		/// </summary>
		protected SmartImporter Importer
		{
			get
			{
				// The importer is created on first use. Assigning null makes the next read create
				// a new one.
				if (m_smartImporter == null)
				{
					m_smartImporter = InstantiateImporter();
				}
				return m_smartImporter;
			}
			set { m_smartImporter = value; }
		}

		#region IAssociationsFactory Members
		/// <summary>
		/// Tests if a database could be imported correctly by SmartImporter.
		/// </summary>
		/// <param name="source">A project database import workspace.</param>
		/// <param name="parameters">Database Import parameters: current importable structure, current importable data</param>
		/// <param name="trackCancel">ITrackCancel.</param>
		/// <returns>An object showing the details of performed validation.</returns>
		public IFogDatabasePreImportValidationResult ValidateImport(ICalveNiaDataImportWorkspace source, Interfaces.ICalveNiaDataImportParameters parameters, IFogProgressBar trackCancel)
		{
			return PreValidator.ValidateImport(source, parameters, trackCancel);
		}
		/// <summary>
		/// Performs DatabaseImport.
		/// </summary>
		/// <param name="source">Database source.</param>
		/// <param name="parameters">Parameters.</param>
		/// <param name="trackCancel">ProgressBar.</param>
		/// <returns>The result of the import.</returns>
		public FogDatabaseImportResult ImportDatabase(ICalveNiaDataImportDataSource source, Interfaces.ICalveNiaDataImportRuntimeParameters parameters, IFogProgressBar trackCancel)
		{
			// Both calls go through the cached property, so Result comes from the importer that
			// just ran.
			Importer.RunImport(source, parameters, trackCancel);
			return Importer.Result;
		}


		#endregion
	}
}
