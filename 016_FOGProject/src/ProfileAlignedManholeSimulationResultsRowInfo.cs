using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Provider class - provides information how to create and initialize the IProfileTableRow interface object - row with values from table results
    /// </summary>
    public class ProfileAlignedManholeSimulationResultsRowInfo : ProfileSimulationResultsRowInfo
    {

        #region Constructors

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="name">Name - identificator of row, also new created row has Caption</param>
        public ProfileAlignedManholeSimulationResultsRowInfo(string name)
            : base(name)
        {
            Target = RowLinkTarget.AlignedManhole;
        }

        #endregion

        #region ProfileSimulationResultsRowInfo methods

        /// <summary>
        /// Construct table row
        /// </summary>
        /// <param name="dataset">Longitudinal profile dataset</param>
        /// <param name="resultElement">Result element</param>
        /// <returns>Constructed profile table row</returns>
        protected override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset, IFOGBaseResultElement resultElement)
        {
            IManholeArray manholes = dataset.Manholes;
            IProfileTableRow row = ConstructTableRowWithoutContent(dataset);
            // Any other result element type makes this cast throw InvalidCastException; the base
            // class does not check the type.
            IFOGManholeCurveResultElement multivalueCurveResultElement = (IFOGManholeCurveResultElement)resultElement;
            for (int i = 0; i < manholes.Count; i++)
            {
                // One entry is added per manhole of the dataset, and a missing result gives the
                // no-value mark so entries stay aligned.
                IFOGBaseResultValue value = multivalueCurveResultElement[manholes[i].ID];
                if (value != null)
                {
                    IFOGBaseResultContent content = value.Content;
                    if (content is IFOGDoubleResultContent)
                        row.Add(((IFOGDoubleResultContent)content).Value);
                    else if (content is IFOGStringResultContent)
                        row.Add(((IFOGStringResultContent)content).Value);
                    else
                        row.Add(TABLE_NO_VALUE);
                }
                else
                    row.Add(TABLE_NO_VALUE);
            }
            return row;
        }

        #endregion
    }
}
