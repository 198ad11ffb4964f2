/*
 * Declares the sources section with its four column captions, each mapped to an empty table and
 * field name and with no main table. The section is marked empty, so no source data is read here.
 */
namespace FOG.Project.FOG4Epanet
{
  using FOG.Interfaces;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// source section
  /// </summary>
  internal sealed class ExportedSourceSection : ExportedSection
  {
    #region Constructors and Destructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedSourceSection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Sources, 
        null, 
        new[]
          {
            new FOGEpanetInpField("Node", 32, new KeyValues(string.Empty, string.Empty)), 
            new FOGEpanetInpField("Type", 10, new KeyValues(string.Empty, string.Empty)), 
            new FOGEpanetInpField("Strength", 12, new KeyValues(string.Empty, string.Empty)), 
            new FOGEpanetInpField("Pattern", 32, new KeyValues(string.Empty, string.Empty)), 
          })
    {
      // Marks the section as having no rows to export, matching the empty field mappings above.
      this.IsEmptySection = true;
    }

    #endregion
  }
}
