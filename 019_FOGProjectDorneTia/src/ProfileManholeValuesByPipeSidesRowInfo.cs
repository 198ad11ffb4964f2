/*
 * Builds a pipe-linked row showing a manhole field at both ends of each pipe. Pipe i is taken to
 * run from manhole i to manhole i + 1, and its cell holds the first value found for each of those
 * manholes.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public class ProfileManholeValuesByPipeSidesRowInfo : BaseProfileTableRowInfo
  {
    public string ManholeField { get; private set; }

    public ProfileManholeValuesByPipeSidesRowInfo(string name, string caption, string units, string manholeField)
      : base(name, caption, units)
    {
      this.Target = RowLinkTarget.Pipe;

      ManholeField = manholeField;
    }

    public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      IProfileTableRow row = ConstructTableRowWithoutContent(dataset);
      IPipeArray pipes = dataset.Pipes;
      IManholeArray manholes = dataset.Manholes;

      // Indexing manholes[i + 1] requires the dataset to hold at least one more manhole than
      // pipes.
      for (int i = 0; i < pipes.Count; i++)
      {
        IManholeObject fromManhole = manholes[i];
        IManholeObject toManhole = manholes[i + 1];
        ITableRowItem cell = row.CreateCell();

        object[] fromValues = GetValues(fromManhole, dataset.ValuesProvider);
        object[] toValues = GetValues(toManhole, dataset.ValuesProvider);

        // Only the first returned value is used; an empty result becomes TABLE_NO_VALUE, so each
        // cell always has exactly two entries.
        cell.Add(fromValues.Length > 0 ? fromValues[0] : TABLE_NO_VALUE);
        cell.Add(toValues.Length > 0 ? toValues[0] : TABLE_NO_VALUE);

        row.Add(cell);
      }

      return row;
    }

    /// <summary>
    /// Asks the values provider for ManholeField from the manhole group under this row's name;
    /// subclasses can override it to fetch values differently.
    /// </summary>
    protected virtual object[] GetValues(IConstructObject ownerObject, ILongitudinalProfileValuesProvider valuesProvider)
    {
      return valuesProvider.GetValues(ownerObject, this.Name, FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME, new string[] { ManholeField });
    }
  }
}
