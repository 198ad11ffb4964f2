/*
 * Exports the tank mixing section as one line per tank with its id, mixing model and mixing
 * fraction, the last under an empty caption. The constructor replaces the filter map with a single
 * tanks filter that keeps only tanks whose mixing model is set and is not 1.
 */
namespace FOG.Project.FOG4Epanet
{
  using FOG.Interfaces;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// mixing section export
  /// </summary>
  internal sealed class ExportedMixingSection : ExportedSection
  {
    #region Constructors and Destructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedMixingSection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Mixing, 
        EpanetStructureConstants.Tanks.ELEMENT_NAME, 
        new[]
          {
            new FOGEpanetInpField("Tank", 32, 
              new KeyValues(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.TANK_ID)), 
            new FOGEpanetInpField("Model", 10, 
              new KeyValues(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.MIXING_MODEL)), 
            new FOGEpanetInpField(string.Empty, 12, 
              new KeyValues(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.MIXING_FRACTION))
          })
    {
      // Drops any earlier filter entries so the tanks filter built below is the only one used.
      this.m_queryFiltersData.Clear();

      //// model != 1
      IFogElement tanks = this.m_calveNia.Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME];

      // The where-clause must name the stored column, so the logical mixing-model field is first
      // mapped to its geodatabase name.
      string modelFieldName = tanks.Fields.FindESRIName(EpanetStructureConstants.Tanks.MIXING_MODEL);

      // For a column named MODEL this gives "(MODEL IS NOT NULL) AND (MODEL<>1)", so tanks with a
      // null model or a model of 1 are left out.
      string queryFilter = string.Format("({0} IS NOT NULL) AND ({1}<>{2})", modelFieldName, modelFieldName, 1);

      this.m_queryFiltersData.Add(
        EpanetStructureConstants.Tanks.ELEMENT_NAME, new QueryFilterData(EpanetStructureConstants.Tanks.ELEMENT_NAME, queryFilter, null));
    }

    #endregion
  }
}
