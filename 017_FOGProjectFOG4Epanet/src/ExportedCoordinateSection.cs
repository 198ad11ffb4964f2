/*
 * Exports the coordinates section by giving ExportedSection a fixed three-column layout read from
 * the manholes table: the manhole id in a 32-wide column, then the X and Y coordinates in 15-wide
 * columns.
 */
namespace FOG.Project.FOG4Epanet
{
  using FOG.Interfaces;

  using StructureConstants = FOG.Interfaces.StructureConstants;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// coordinate section exporter
  /// </summary>
  internal sealed class ExportedCoordinateSection : ExportedSection
  {
    #region Constructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedCoordinateSection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Coordinates, 
        StructureConstants.Manholes.ELEMENT_NAME, 
        new[]
          {
            new FOGEpanetInpField("Node", 32, 
              new KeyValues(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID)), 
            new FOGEpanetInpField("X-Coord", 15, 
              new KeyValues(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.X_COORD)), 
            new FOGEpanetInpField("Y-Coord", 15, 
              new KeyValues(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.Y_COORD))
          })
    {
      // Empties the filter map first, so the manholes entry added next is the only table this
      // section queries.
      this.m_queryFiltersData.Clear();
      // No where-clause and no field list are passed, so every manhole row is selected, unlike the
      // mixing and quality sections, which build a condition string.
      this.m_queryFiltersData.Add(StructureConstants.Manholes.ELEMENT_NAME, new QueryFilterData(StructureConstants.Manholes.ELEMENT_NAME, null, null));
    }

    #endregion
  }
}
