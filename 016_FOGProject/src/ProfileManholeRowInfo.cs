/*
 * Builds a profile table row for manholes. The link target is set to manholes, and the element
 * name comes from the manhole structure constants.
 */
using FOG.Interfaces;

namespace FOG.Project
{
  public class ProfileManholeRowInfo : ProfileObjectPropertiesRowInfo
  {
    public ProfileManholeRowInfo(string name, string caption, string units, params string[] fieldNames)
      : base(name, caption, units, StructureConstants.Manholes.ELEMENT_NAME, fieldNames)
    {
      Target = RowLinkTarget.Manholes;
    }

    public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      IManholeArray manholes = dataset.Manholes;
      IProfileTableRow result = ConstructTableRowWithoutContent(dataset);
      foreach (IManholeObject manhole in manholes)
      {
        ITableRowItem item = result.CreateCell();
        object[] values = GetValues(manhole, dataset.ValuesProvider);
        // The row gets one cell per manhole in dataset order. A manhole with no values gets the
        // no-value text; otherwise each value is added to the cell with Separator set.
        if (values.Length == 0)
        {
          item.Add(TABLE_NO_VALUE);
        }
        else
        {
          item.Separator = Separator;
          foreach (object value in values)
          {
            item.Add(value);
          }
        }
        result.Add(item);
      }
      return result;
    }
  }
}
