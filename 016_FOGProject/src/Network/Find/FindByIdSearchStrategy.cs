using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Project.Objects.Row;
using FOG.Interfaces;

namespace FOG.Project.Network.Find
{
	/// <summary>
	/// Find By Id search strategy
	/// </summary>
	internal class FindByIdSearchStrategy : FogSearchStrategy
	{
		/// <summary>
		/// Create instance of FindByIdSearchStrategy
		/// </summary>
		/// <param name="structure"> Instance of Fog Structure</param>
		/// <param name="elementName"> Fog element alias</param>
		public FindByIdSearchStrategy(IFogStructure structure, string elementName)
			: base(structure, elementName)
		{
			// The strategy is named after the element's layer, so a non-null element is required
			// here; the base constructor already throws when the alias is unknown.
			Name = Element.LayerName;
		}

		/// <summary>
		/// Find all objects Id
		/// </summary>
		/// <param name="searchPattern">Search pattern</param>
		/// <returns>Find results</returns>
		public override IFogRowName[] FindMatchingCase(string searchPattern)
		{
			var sqlSyntax = (ISQLSyntax)Element.Workspace;
			string specialCharacter = sqlSyntax.GetSpecialCharacter(esriSQLSpecialCharacters.esriSQL_WildcardManySuffix);
			// The pattern is wrapped in the workspace's many-character wildcard on both sides, so
			// it matches anywhere in the identifier; single quotes are doubled so the pattern
			// cannot end the SQL literal early.
			var whereClause = string.Format("{0} LIKE '{1}{2}{1}'", Element.Fields.IDField.ESRIName, specialCharacter, EscapeQuotes(searchPattern));

			return Find(whereClause);
		}

		/// <summary>
		/// Find ignoring case
		/// </summary>
		/// <param name="searchPattern">Search pattern</param>
		/// <returns>Find results</returns>
		public override IFogRowName[] FindIgnoringCase(string searchPattern)
		{
			var sqlSyntax = (ISQLSyntax)Element.Workspace;
			string specialCharacter = sqlSyntax.GetSpecialCharacter(esriSQLSpecialCharacters.esriSQL_WildcardManySuffix);
			// The workspace's own UPPER function name is used because its spelling differs between
			// databases; both the column and the pattern are upper-cased so the comparison ignores
			// case.
			string wildCard = sqlSyntax.GetFunctionName(esriSQLFunctionName.esriSQL_UPPER);

			var whereClause = string.Format(
				"{0}({1}) LIKE '{2}{3}{2}'",
				wildCard,
				Element.Fields.IDField.ESRIName,
				specialCharacter,
				EscapeQuotes(searchPattern.ToUpper()));

			return Find(whereClause);
		}

		private static string EscapeQuotes(string value)
		{
			// A null pattern stays null and is formatted as an empty string, so the clause becomes
			// two wildcards and matches every non-null identifier.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
