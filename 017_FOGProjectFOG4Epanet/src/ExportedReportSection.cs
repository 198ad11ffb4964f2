/*
 * Exports the report section as keyword/value lines taken from the first simulation row, one line
 * per report option that has a non-empty value. GetSectionText writes no title; the caption flag
 * is turned off instead.
 */
namespace FOG.Project.FOG4Epanet
{
  using System.Collections.Generic;
  using System.Text;

  using FOG.Interfaces;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// report section
  /// </summary>
  internal sealed class ExportedReportSection : ExportedSection
  {
    #region Constructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedReportSection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Report, 
        EpanetStructureConstants.Simulation.ELEMENT_NAME, 
        new[]
          {
            new FOGEpanetInpField("PAGESIZE", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.PAGE_SIZE)), 
            new FOGEpanetInpField("FILE", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.FILE)), 
            new FOGEpanetInpField("STATUS", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.STATUS)),
                new FOGEpanetInpField("SUMMARY", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.SUMMARY)), 
            new FOGEpanetInpField("MESSAGES", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.MESSAGES)), 
                new FOGEpanetInpField("ENERGY", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.ENERGY)), 
            new FOGEpanetInpField("NODES", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.NODES)), 
            new FOGEpanetInpField("LINKS", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.LINKS)), 
          })
    {
      // Disables the caption flag, since GetSectionText writes only the option lines.
      this.WriteSectionCaption = false;
      // Replaces any earlier filters with a single unconditional filter on the simulation table.
      this.m_queryFiltersData.Clear();
      this.m_queryFiltersData.Add(
        EpanetStructureConstants.Simulation.ELEMENT_NAME, new QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME, null, null));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// returns section text
    /// </summary>
    /// <returns>section text</returns>
    public override string GetSectionText()
    {
      // Stays empty when there is no simulation row, so the method then returns an empty string.
      var sb = new StringBuilder();

      // create query filter
      this.CreateQueryFilter();

      // get simulation table values
      IList<IDictionary<string, string>> simulationValues = this.GetTableValues(this.MainTableName);

      // fill fields
      if (simulationValues.Count > 0)
      {
        // Only the first simulation row is used; any further rows are ignored.
        IDictionary<string, string> rowValues = simulationValues[0];

        // foreach fog-epanet field
        foreach (var inpField in this.m_inpFields)
        {
          // Each report option maps one column on the main table, so only the first mapped name is
          // read.
          IList<string> keys = inpField.FOGTableFieldsNames[this.MainTableName];

          string key = keys[0];

          // if field is exists
          if (rowValues.ContainsKey(key) && !string.IsNullOrEmpty(rowValues[key]))
          {
            // E.g. a PAGESIZE value of 0 becomes " PAGESIZE" padded to 21 characters, a tab, then
            // 0; missing or empty options are left out.
            sb.AppendFormat(" {0}\t{1}", inpField.Alias.PadRight(inpField.Length), rowValues[key]).AppendLine();
          }
        }
      }

      return sb.ToString();
    }

    #endregion
  }
}
