using FOG.Interfaces;

namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// Associations for data table fields.
	/// </summary>
	public abstract class FieldNamesAssociations : IExternalDbFieldNames
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FieldNamesAssociations"/> class.
		/// </summary>
		/// <param name="structure">The structure.</param>
		protected FieldNamesAssociations(IFogStructure structure)
		{
			Structure = structure;
			// The collection starts empty and is filled on the first lookup.
			m_associationsFactories = new FogAssociationsFactoriesCollection();
		}

		/// <summary>
		/// Gets or sets the structure.
		/// </summary>
		/// <value>
		/// The structure.
		/// </value>
		protected IFogStructure Structure { get; private set; }

		/// <summary>
		/// Dictionary of name comparison dictionaries
		/// </summary>
		protected FogAssociationsFactoriesCollection m_associationsFactories;

		/// <summary>
		/// Initializes the association factories.
		/// </summary>
		protected abstract void InitializeAssociationFactories();

		#region IExternalDbFieldNames Members
		/// <summary>
		/// Gets the database associations.
		/// </summary>
		/// <param name="databaseType">Type of the database.</param>
		/// <returns>The instance of an association factory..</returns>
		public IAssociationsFactory GetDatabaseAssociations(int databaseType)
		{
			// Initialization is deferred to the first lookup. It runs again on every call for as
			// long as the collection reports itself uninitialized.
			if (!m_associationsFactories.IsInitialized)
			{
				InitializeAssociationFactories();
			}
			return m_associationsFactories.GetDatabaseAssociations(databaseType);
		}
		#endregion
	}
}
