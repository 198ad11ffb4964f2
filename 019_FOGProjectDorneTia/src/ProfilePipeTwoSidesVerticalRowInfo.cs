/*
 * Builds a manhole-linked row from a pipe's two end values. Each manhole cell pairs the previous
 * pipe's far-end value with the next pipe's near-end value. Reversed pipes swap their ends when
 * NeedToReverse is set.
 */
using System;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.DorneTia
{
  public class ProfilePipeTwoSidesVerticalRowInfo : ProfilePipeRowInfo
  {
    public ProfilePipeTwoSidesVerticalRowInfo(string name, string caption, string units, string fromSideValueField, string toSideValueField)
      : base(name, caption, units, fromSideValueField, toSideValueField)
    {
      Separator = " ";
      DataRepresentation = RowDataRepresentationMode.Vertical;
      IsReversible = true;
    }

    public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
    {
      IProfileTableRow row = ConstructTableRowWithoutContent(dataset);
      row.RowLinkTarget = RowLinkTarget.Manhole;

      IPipeArray pipes = dataset.Pipes;
      IManholeArray manholes = dataset.Manholes;
      // Carries the far-end value of the previous pipe into the next manhole's cell; it starts
      // empty for the first manhole.
      object emptyValue = TABLE_EMPTY_VALUE;

      // Loops over manholes, not pipes, so the last manhole has no outgoing pipe; its cell holds
      // only the carried value.
      for (int i = 0; i < manholes.Count; i++)
      {
        IPipeObject pipe = i >= pipes.Count ? null : pipes[i];
        ITableRowItem item = row.CreateCell();
        object[] values = pipe == null ? new object[] { TABLE_EMPTY_VALUE, TABLE_EMPTY_VALUE } : (object[])GetValues(pipe, dataset.ValuesProvider);

        // Any result that is not exactly two values is treated as two empty values.
        if (values.Length != 2)
          values = new object[] { TABLE_EMPTY_VALUE, TABLE_EMPTY_VALUE };

        item.Add(emptyValue);
        if (pipe != null)
        {
          if (pipe.IsReverseOrientation && NeedToReverse)
          {
            // A near-end value equal to the carried value is shown as empty so it is not printed
            // twice. For example, pipes [A, B] and [B, C] give cells [empty, A], [B, empty] and
            // [C].
            item.Add(object.Equals(emptyValue, values[1]) ? TABLE_EMPTY_VALUE : values[1]);
            emptyValue = values[0];
          }
          else
          {
            item.Add(object.Equals(emptyValue, values[0]) ? TABLE_EMPTY_VALUE : values[0]);
            emptyValue = values[1];
          }
        }

        row.Add(item);
      }

      return row;
    }
  }
}
