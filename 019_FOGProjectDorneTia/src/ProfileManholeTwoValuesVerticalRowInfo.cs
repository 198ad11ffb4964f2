/*
 * Builds a manhole row that stacks two other rows vertically: the captions are joined on a new
 * line, and each cell holds all values of the first part's cell followed by all values of the
 * second part's.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public class ProfileManholeTwoValuesVerticalRowInfo : BaseProfileTableRowInfo
  {
    public IProfileObjectPropertyRowInfo FirstRowPart { get; set; }

    public IProfileObjectPropertyRowInfo SecondRowPart { get; set; }

    public ProfileManholeTwoValuesVerticalRowInfo(string name, string caption)
      : base(name, caption, null)
    {
      this.Target = RowLinkTarget.Manhole;
      this.DataRepresentation = RowDataRepresentationMode.Vertical;
    }

    public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      // Both FirstRowPart and SecondRowPart must be set before this is called.
      IProfileTableRow firstRow = FirstRowPart.ConstructTableRow(dataset);
      IProfileTableRow secondRow = SecondRowPart.ConstructTableRow(dataset);
      IProfileTableRow row = ConstructTableRowWithoutContent(dataset);

      row.Caption = firstRow.Caption + Environment.NewLine + secondRow.Caption;

      // Cell count follows the first part, so the second part needs at least as many cells. For
      // example, first cell [1.2] and second cell [3.4] give a merged cell [1.2, 3.4].
      for (int i = 0; i < firstRow.Count; i++)
      {

        ITableRowItem newCell = row.CreateCell();
        ITableRowItem firstCell = firstRow[i];
        ITableRowItem secondCell = secondRow[i];

        foreach (object value in firstCell.Values)
          newCell.Add(value);

        foreach(object value in secondCell.Values)
          newCell.Add(value);

        row.Add(newCell);
      }
      return row;
    }
  }
}
