/*
 * Exports the reactions section from three tables: global reaction settings from the simulation
 * table and per-item coefficients from pipes and tanks. The constructor registers one filter per
 * table: every simulation row, pipes with a bulk or wall coefficient, and tanks with a reaction
 * coefficient. GetSectionText runs these filters and routes each non-empty value by its field
 * alias into one of two builders: keyword lines for global options and a
 * Type/Pipe-Tank/Coefficient table for per-item values. The per-item table is returned first,
 * followed by the title and the global lines.
 */
namespace FOG.Project.FOG4Epanet
{
  using System.Collections.Generic;
  using System.Text;

  using ESRI.ArcGIS.Geodatabase;

  using FOG.Common;
  using FOG.Interfaces;

  using StructureConstants = FOG.Interfaces.StructureConstants;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// Reactions section export
  /// </summary>
  internal sealed class ExportedReactionsSection : ExportedSection
  {
    #region Constructors and Destructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedReactionsSection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Reactions, 
        EpanetStructureConstants.Simulation.ELEMENT_NAME, 
        new[]
          {
            new FOGEpanetInpField("Order Bulk", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.ORDER_BULK)), 
            new FOGEpanetInpField("Order Wall", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.ORDER_WALL)), 
            new FOGEpanetInpField("Order Tank", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.ORDER_TANK)), 
            new FOGEpanetInpField("Global Bulk", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.GLOBAL_BULK)), 
            new FOGEpanetInpField("Global Wall", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.GLOBAL_WALL)), 
            new FOGEpanetInpField("Limiting Potential", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.LIMITING_POTENTIAL)), 
            new FOGEpanetInpField("Roughness Correlation", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.ROUGHNESS_CORRELATION)), 
            new FOGEpanetInpField("Bulk", 9, 
              new KeyValues(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.BULK_COEFF)), 
            new FOGEpanetInpField("Wall", 9, 
              new KeyValues(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.WALL_COEFF)), 
            new FOGEpanetInpField("Tank", 9, 
              new KeyValues(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.REACTION_COEFF))
          })
    {
      // GetSectionText writes SectionTitle itself, placing it after the coefficient table, so the
      // caption flag is turned off.
      this.WriteSectionCaption = false;
      this.m_queryFiltersData.Clear();
      // The simulation table gets no condition, so all its rows are read.
      this.m_queryFiltersData.Add(
        EpanetStructureConstants.Simulation.ELEMENT_NAME, new QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME, null, null));

      //// bulk or wall are not null
      IFogElement pipes = this.m_calveNia.Structure[StructureConstants.Pipes.ELEMENT_NAME];

      // Both coefficient fields are mapped to stored column names so the where-clause can test
      // them.
      string bulkFieldName = pipes.Fields.FindESRIName(EpanetStructureConstants.Pipes.BULK_COEFF);

      string wallFieldName = pipes.Fields.FindESRIName(EpanetStructureConstants.Pipes.WALL_COEFF);

      // A pipe is kept when either coefficient is set; e.g. a pipe with only a wall coefficient
      // still appears, and its empty bulk value is skipped later.
      string queryFilter = string.Format("({0} IS NOT NULL) OR ({1} IS NOT NULL)", bulkFieldName, wallFieldName);

      // Besides the filter, the pipes' id field name is passed, as is done for tanks below.
      this.m_queryFiltersData.Add(
        StructureConstants.Pipes.ELEMENT_NAME, 
        new QueryFilterData(StructureConstants.Pipes.ELEMENT_NAME, queryFilter, new[] { pipes.Fields.IDFieldName }));


      //// TANK
      IFogElement tanks = this.m_calveNia.Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME];

      string reactionCoeffFieldName = tanks.Fields.FindESRIName(EpanetStructureConstants.Tanks.REACTION_COEFF);

      // Only tanks with a set reaction coefficient are queried.
      string tankQueryFilter = string.Format("({0} IS NOT NULL)", reactionCoeffFieldName);

      this.m_queryFiltersData.Add(
        EpanetStructureConstants.Tanks.ELEMENT_NAME,
        new QueryFilterData(EpanetStructureConstants.Tanks.ELEMENT_NAME, tankQueryFilter, new[] { tanks.Fields.IDFieldName }));

    }

    #endregion

    #region Public methods

    /// <summary>
    /// get section text
    /// </summary>
    public override string GetSectionText()
    {
      // Holds the title and the global option lines; it is appended last in the returned text.
      var sb = new StringBuilder(this.SectionTitle).AppendLine();

      // Holds the per-pipe and per-tank coefficient table, which comes first in the output.
      var globalBuilder = new StringBuilder();
      // The leading ';' marks these header lines as comments in the EPANET input file; column
      // widths 9, 32 and 12 match the padding used for the data rows.
      globalBuilder.AppendFormat(
        ";{0}\t{1}\t{2}", "Type".PadRight(9), 
        "Pipe/Tank".PadRight(32), 
        "Coefficient".PadRight(12)).AppendLine();
      globalBuilder.AppendFormat(
        ";{0}\t{1}\t{2}", new string('-', 9), 
        new string('-', 32), 
        new string('-', 12)).AppendLine();

      // create query filter
      this.CreateQueryFilter();

      // Each key is a table name, and the same key selects both the table's rows and the fields
      // mapped to that table.
      foreach (var pair in this.m_tableFOGFieldNames)
      {
        // get simulation table values
        IList<IDictionary<string, string>> simulationValues = this.GetTableValues(pair.Key);

        // fill fields
        foreach (var rowValues in simulationValues)
        {
          // foreach fog-epanet field
          foreach (var inpField in this.m_inpFields)
          {
            // Only fields mapped to the current table are written for its rows; e.g. the Bulk
            // field is skipped while reading simulation rows.
            if (inpField.FOGTableFieldsNames.ContainsKey(pair.Key))
            {
              IList<string> keys = inpField.FOGTableFieldsNames[pair.Key];

              // A field may map several columns on one table, and each present, non-empty column
              // yields its own line.
              foreach (string key in keys)
              {
                // if field is exists

                if (rowValues.ContainsKey(key))
                {
                  string value = rowValues[key];

                  // Null or empty values produce no line at all.
                  if (!string.IsNullOrEmpty(value))
                  {
                    // Case-insensitive test: every alias other than Bulk, Wall and Tank is a
                    // global option and goes to the keyword list.
                    if (string.Compare(inpField.Alias, "Bulk", true) != 0 && string.Compare(inpField.Alias, "Wall", true) != 0 &&
                        string.Compare(inpField.Alias, "Tank", true) != 0)
                    {
                      // The OrderWall column holds a domain name that must be replaced by its
                      // coded value before writing.
                      if (string.Compare(key, "OrderWall", true) == 0)
                      {
                        IField fld = this.m_calveNia.Structure["Simulation"].Fields.FindESRIField(
                          "OrderWall");

                        // Without the field or its domain no translation is possible, so the value
                        // is dropped and the next column is tried.
                        if (fld == null || fld.Domain == null)
                        {
                          continue;
                        }

                        // Looks up the coded value matching the stored name in the field's domain.
                        object objValue = GdbUtils.GetDomainValueByName(value, fld.Domain, true);
                        // A missing or empty coded value also drops the OrderWall line.
                        if (objValue == null || objValue.ToString().Length == 0)
                        {
                          continue;
                        }

                        value = objValue.ToString();
                      }

                      // Writes the alias padded to its width, a tab, then the value, e.g. " Global
                      // Bulk" padded to 21 characters followed by the value.
                      sb.AppendFormat(" {0}\t{1}", inpField.Alias.PadRight(inpField.Length), value).AppendLine();
                    }
                    else
                    {
                      // The id comes from the column named by the table key plus "ID"; padding
                      // then cutting to 32 keeps the column width fixed, so longer ids are
                      // truncated.
                      globalBuilder.AppendFormat(
                        " {0}\t{1}\t{2}\r\n", inpField.Alias.PadRight(inpField.Length), 
                        rowValues[pair.Key + "ID"].PadRight(32).Substring(
                          0, 32),
                        value);
                    }
                  }
                }
              }
            }
          }
        }
      }

      // Output order is the coefficient table, two blank lines, then the title and global keyword
      // lines.
      return globalBuilder.AppendLine().AppendLine().AppendLine(sb.ToString()).ToString();
    }

    #endregion
  }
}
