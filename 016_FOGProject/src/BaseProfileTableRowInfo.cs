/*
 * Holds the name, caption, units, link target and representation mode that profile table row
 * descriptions share, and asks the dataset to build an empty table row from them. Subclasses
 * override ConstructTableRow to fill cells after calling ConstructTableRowWithoutContent.
 */
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
  public abstract class BaseProfileTableRowInfo : IProfileTableRowInfo
  {
    protected static string TABLE_NO_VALUE => FOG.Common.Properties.Resources.TABLE_NO_VALUE;

    protected static readonly string TABLE_EMPTY_VALUE = "";
    private const string NO_UNIT = "";

    protected BaseProfileTableRowInfo(string name, string caption, string units)
    {
      Name = name;
      Caption = caption;
      // A null units argument becomes the empty unit string, so Units is never null after
      // construction.
      Units = units ?? NO_UNIT;
      Target = RowLinkTarget.NoTarget;
      DataRepresentation = RowDataRepresentationMode.Raw;
    }

    public string Name { get; private set; }

    public string Caption { get; protected set; }

    public string Units { get; protected set; }

    public RowLinkTarget Target { get; set; }

    public RowDataRepresentationMode DataRepresentation { get; set; }

    public virtual IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      return ConstructTableRowWithoutContent(dataset);
    }

    protected IProfileTableRow ConstructTableRowWithoutContent(ILongitudinalProfileDataset dataset)
    {
      IProfileTableRow result = dataset.ConstructTableRow(Name, Caption, Units, Target);
      result.DataRepresentation = DataRepresentation;
      return result;
    }
  }
}
