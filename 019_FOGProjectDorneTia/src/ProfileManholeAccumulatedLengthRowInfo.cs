/*
 * Builds a profile table row with one cell per manhole, in dataset order, each holding that
 * manhole's FixUpX value.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public class ProfileManholeAccumulatedLengthRowInfo : ProfileManholeRowInfo
  {
    public ProfileManholeAccumulatedLengthRowInfo(string name, string caption, string units)
      : base(name, caption, units)
    {
      
    }

    public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      IProfileTableRow row = ConstructTableRowWithoutContent(dataset);
      IManholeArray manholes = dataset.Manholes;

      // No missing-value check is made, so every manhole yields exactly one value and the cell
      // count equals the manhole count.
      foreach (IManholeObject manhole in manholes)
      {
        ITableRowItem cell = row.CreateCell();
        cell.Add(manhole.FixUpX);
        row.Add(cell);
      } 
      return row;
    }
  }
}
