/*
 * Builds the field-mapping rules for importing Epanet data into a structure. Each rule ties a
 * target structure field to several accepted source column names. Manhole and pipe rules are built
 * once in the constructor, using the Structure set by the base constructor, and stored by element
 * name. The importer it creates receives this factory, so it works from these rules.
 */
using System;
using FOG.Interfaces;
using FOG.Project.DataTransfer;


namespace FOG.Project.FOG4Epanet.DataTransferWizard
{
	internal class EpanetAssociationFactory : AssociationsFactory
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the EpanetAssociationFactory class.
		/// </summary>
		/// <param name="structure">The structure to which the 
		/// imported data will be transfered to.</param>
		public EpanetAssociationFactory(IFogStructure structure): base(structure)
		{
			CreateRules();
		}
		#endregion

		#region Methods
		private void CreateRules()
		{
			this.CreateManholeTableRules();
			this.CreatePipeTableRules();
		}

		private void CreateManholeTableRules()
		{
			TableAssociations tableAssociation = new TableAssociations(StructureConstants.Manholes.ELEMENT_NAME, Structure);
			// Manholes carry attribute and geometry content; the flags are OR-ed and stored as a
			// short.
			tableAssociation.ContentType = (short)(FieldClasses.Attribute | FieldClasses.Geometry);

			TableFieldAssociations tableFieldsAssociations = new TableFieldAssociations(
				StructureConstants.Manholes.ELEMENT_NAME, "Manhole", Structure);
			// The manhole id can come from any of three column names, e.g. "M_ID".
			tableFieldsAssociations.Add(StructureConstants.Manholes.MANHOLE_ID, new string[]{"ID", "M_ID", "MUID"});
			tableFieldsAssociations.Add(StructureConstants.Manholes.X_COORD, new string[]{"X_COORD"});
			tableFieldsAssociations.Add(StructureConstants.Manholes.Y_COORD, new string[]{"Y_COORD"});
			tableFieldsAssociations.Add(EpanetStructureConstants.Manholes.ELEVATION, new string[]{"LEVEL_M"});
			tableAssociation.AddMainTable("Manhole", tableFieldsAssociations);
			
			// Keyed by the manhole element name; the pipe rules use the pipe element name instead.
			m_tableAssotiations.Add(StructureConstants.Manholes.ELEMENT_NAME, tableAssociation);
		}

		private void CreatePipeTableRules()
		{
			TableAssociations tableAssociation = new TableAssociations(StructureConstants.Pipes.ELEMENT_NAME, Structure);
			// Pipes take only the Relationship content class, with no Geometry flag, unlike
			// manholes.
			tableAssociation.ContentType = (short)(FieldClasses.Relationship);

			TableFieldAssociations tableFieldsAssociations = new TableFieldAssociations(
				StructureConstants.Pipes.ELEMENT_NAME, "Pipe", Structure);
			tableFieldsAssociations.Add(StructureConstants.Pipes.PIPE_ID, new string[]{"ID", "P_ID", "MUID"});
			// From and to ids name the manholes at each end of a pipe, linking pipes to the
			// manhole ids mapped above.
			tableFieldsAssociations.Add(StructureConstants.Pipes.FROM_MANHOLE_ID, new string[]{"FM_ID", "FMID", "FROMNODE"});
			tableFieldsAssociations.Add(StructureConstants.Pipes.TO_MANHOLE_ID, new string[]{"TM_ID", "TMID", "TONODE"});
			tableFieldsAssociations.Add(EpanetStructureConstants.Pipes.ROUGHNESS_COEFF, new string[]{"RCOEFF"});
			tableFieldsAssociations.Add(EpanetStructureConstants.Pipes.MATERIAL, new string[]{"MATERIAL", "P_MATERIAL"});
			// The structure's YEAR field is filled from a source column named "AGE".
			tableFieldsAssociations.Add(EpanetStructureConstants.Pipes.YEAR, new string[]{"AGE"});
			tableFieldsAssociations.Add(EpanetStructureConstants.Pipes.INNER_DIAMETER, new string[]{"IDIAMETER"});
			tableAssociation.AddMainTable("Pipe", tableFieldsAssociations);
			
			m_tableAssotiations.Add(StructureConstants.Pipes.ELEMENT_NAME, tableAssociation);
		}

		protected override SmartImporter InstantiateImporter()
		{
			return new EpanetSmartImporter(Structure, this);
		}
		#endregion
	}
}
