using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Provider class - provides information how to create and initialize the IProfileTableRow interface object - row with properties of pipe structure
    /// </summary>
    public class ProfilePipeRowInfo : ProfileObjectPropertiesRowInfo, IProfileReversabePropertyRowInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name - identificator of row</param>
        /// <param name="caption">Caption - caption displayed on chart control</param>
        /// <param name="units">Units</param>
        /// <param name="fieldNames">Field names - field names in pipe object, values of these fields will be added for each pipe object into table row</param>
        public ProfilePipeRowInfo(string name, string caption, string units, params string[] fieldNames)
            : base(name, caption, units, StructureConstants.Pipes.ELEMENT_NAME, fieldNames)
        {
            // Cells of this row are linked to pipes, one cell per pipe of the dataset.
            Target = RowLinkTarget.Pipe;
        }

        #region IProfileReversabePropertyRowInfo members

        /// <summary>
        /// Is reversible
        /// </summary>
        public bool IsReversible { get; set; }

        /// <summary>
        /// Need to reverse
        /// </summary>
        public bool NeedToReverse
        {
            get
            {
                // Reversing only makes sense when the cell holds more than one value, for example
                // a from/to pair; a single field gives the same output either way.
                return (FieldNames != null && FieldNames.Length > 1 && IsReversible);
            }
        }

        /// <summary>
        /// Construct table row
        /// </summary>
        /// <param name="dataset">Longitudinal profile dataset</param>
        /// <returns>Constructed profile table row</returns>
        public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
        {
            IProfileTableRow row = ConstructTableRowWithoutContent(dataset);

            IPipeArray pipes = dataset.Pipes;

            // create and load row with pipe desired fields
            foreach (IPipeObject pipe in pipes)
            {
                object[] values = GetValues(pipe, dataset.ValuesProvider);
                ITableRowItem cell = row.CreateCell();
                // A pipe without values still gets one cell, so the cells stay aligned with the
                // pipes of the dataset.
                if (values.Length == 0)
                {
                    cell.Add(TABLE_NO_VALUE);
                }
                else
                {
                    cell.Separator = Separator;
                    // For pipes drawn against their digitized direction, the values are written in
                    // reverse so they follow the profile direction, e.g. "start / end" becomes
                    // "end / start".
                    if (pipe.IsReverseOrientation && NeedToReverse)
                    {
                        for (int i = values.Length - 1; i >= 0; i--)
                            cell.Add(values[i]);
                    }
                    else
                    {
                        for (int i = 0; i < values.Length; i++)
                            cell.Add(values[i]);
                    }
                }
                row.Add(cell);
            }
            return row;
        }

        #endregion
    }
}
