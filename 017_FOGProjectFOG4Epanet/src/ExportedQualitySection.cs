/*
 * Exports the water quality section as one line per manhole with its id and initial quality,
 * keeping only manholes whose initial quality is set and above zero.
 */
namespace FOG.Project.FOG4Epanet
{
  using FOG.Interfaces;

  using StructureConstants = FOG.Interfaces.StructureConstants;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// quality section export
  /// </summary>
  internal sealed class ExportedQualitySection : ExportedSection
  {
    #region Constructors and Destructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedQualitySection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Quality, 
        StructureConstants.Manholes.ELEMENT_NAME, 
        new[]
          {
            new FOGEpanetInpField("Node", 32, 
              new KeyValues(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID)), 
            new FOGEpanetInpField("InitQual", 12, 
              new KeyValues(StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.INITIAL_QUALITY))
          })
    {
      // Clears the filter map so only the manholes filter built below applies.
      this.m_queryFiltersData.Clear();

      // initial quality > 0
      IFogElement tanks = this.m_calveNia.Structure[StructureConstants.Manholes.ELEMENT_NAME];

      // The element held in tanks is the manholes table; its initial-quality field is mapped to
      // the stored column name for the where-clause.
      string bulkFieldName = tanks.Fields.FindESRIName(EpanetStructureConstants.Manholes.INITIAL_QUALITY);

      // For a column named Q this yields "Q IS NOT NULL AND Q>0", so manholes with a null, zero or
      // negative initial quality are not exported.
      string queryFilter = string.Format("{0} IS NOT NULL AND {1}>{2}", bulkFieldName, bulkFieldName, 0);

      // Keyed by the manholes table name, which is also the section's main table.
      this.m_queryFiltersData.Add(
        StructureConstants.Manholes.ELEMENT_NAME, 
        new QueryFilterData(StructureConstants.Manholes.ELEMENT_NAME, queryFilter, null));
    }

    #endregion
  }
}
