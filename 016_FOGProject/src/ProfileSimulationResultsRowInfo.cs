using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Provider class - provides information how to create and initialize the IProfileTableRow interface object - row with values from table results
    /// </summary>
    public abstract class ProfileSimulationResultsRowInfo : BaseProfileTableRowInfo, IProfileSimulationResultsRowInfo
    {

        #region Constructors

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="name">Name - identificator of row, also new created row has Caption</param>
        public ProfileSimulationResultsRowInfo(string name)
            : base(name, name, null)
        {
        }

        #endregion

        #region IProfileTableRowInfo methods

        /// <summary>
        /// Construct table row
        /// </summary>
        /// <param name="dataset">Longitudinal profile dataset</param>
        /// <returns>Constructed profile table row</returns>
        public override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset)
        {
            // Without any simulation results there is no row at all, and callers receive null
            // instead of an empty row.
            if (dataset.ResultElementSet.Count == 0)
                return null;
            // The result element is looked up by the row name, so the name must match the result
            // element name.
            IFOGBaseResultElement result = dataset.ResultElementSet[Name];
            if (result != null)
                return ConstructTableRow(dataset, result);
            return null;
        }

        #region IProfileSimulationResultsRowInfo Members

        /// <summary>
        /// Caption and units are taken from the result element and replace the values given to the
        /// constructor.
        /// </summary>
        public void UpdateRowInfo(IFOGBaseResultElement resultElement)
        {
            Caption = resultElement.Caption;
            Units = resultElement.Unit;
        }

        #endregion

        /// <summary>
        /// Construct table row
        /// </summary>
        /// <param name="dataset">Longitudinal profile dataset</param>
        /// <param name="resultElement">Result element</param>
        /// <returns>Constructed profile table row</returns>
        protected abstract IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset, IFOGBaseResultElement resultElement);

        #endregion
    }
}
