/*
 * Builds a pipe row holding the average cover depth of each pipe, computed from the top levels of
 * the manholes at each end and the pipe's invert levels.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public class ProfilePipeAveDepthRowInfo : ProfilePipeRowInfo
  {
    public ProfilePipeAveDepthRowInfo(string name, string caption, string units)
      : base(name, caption, units)
    {
    }

    public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      IProfileTableRow row = ConstructTableRowWithoutContent(dataset);
      IPipeArray pipes = dataset.Pipes;
      IManholeArray manholes = dataset.Manholes;

      for (int i = 0; i < pipes.Count; i++)
      {
        IPipeObject pipe = pipes[i];
        IManholeObject fromManhole = manholes[i];
        IManholeObject toManhole = manholes[i + 1];

        ITableRowItem item = row.CreateCell();
        // If any of the four levels has a VALUE_TYPE_NULL status, the cell shows TABLE_NO_VALUE
        // instead of a number.
        if (pipe.FromLevelStatus == fogMeasurementTypes.VALUE_TYPE_NULL ||
            pipe.ToLevelStatus == fogMeasurementTypes.VALUE_TYPE_NULL ||
            fromManhole.TopLevelStatus == fogMeasurementTypes.VALUE_TYPE_NULL ||
            toManhole.TopLevelStatus == fogMeasurementTypes.VALUE_TYPE_NULL)
        {

          item.Add(TABLE_NO_VALUE);
        }
        else
        {
          // Mean of the two end depths. For example, tops 100.0 and 99.0 with inverts 98.0 and
          // 97.5 give (199.0 - 195.5) / 2 = 1.75.
          double value = (fromManhole.TopLevel + toManhole.TopLevel - pipe.FromLevel - pipe.ToLevel) / 2;
          item.Add(value);
        }

        row.Add(item);
      }
      return row;
    }
  }
}
