using System.Collections.Generic;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    /// <summary>
    /// Accumulates batch assignment outcomes: newly created OIDs per key and the empty-name warning
    /// flag.
    /// </summary>
    public class HeBatchRunoffSourceAssignerResults : IHeBatchRunoffSourceAssignerResults
    {
        public HeBatchRunoffSourceAssignerResults()
        {
            NewlyCreatedOids = new Dictionary<string, IList<int>>();
        }

        public IDictionary<string, IList<int>> NewlyCreatedOids { get; private set; }

        /// <summary>Gets or sets a value indicating whether sources with empty names were found and ignored.</summary>
        /// <value><c>true</c> if sources with empty names were found and ignored; otherwise, <c>false</c>.</value>
        /// <remarks>During the automatic assignment process, when domain changes are made, sources
        /// are created, copied and deleted for certain connection points. That process can
        /// encounter sources with empty names. Those sources can be created due to some lapses in
        /// the code in the past. Now such sources are found and ignored (not modified or deleted),
        /// and this flag indicates whether any such sources were found and ignored during the
        /// automatic assignment process so that a warning can be displayed to the user.</remarks>
        public bool WereSourcesWithEmptyNamesFoundAndIgnored { get; set; }

        /// <summary>
        /// The flag is OR-ed so that one warning in any merged part stays set.
        /// </summary>
        public void Add(IHeBatchRunoffSourceAssignerResults otherResult)
        {
            WereSourcesWithEmptyNamesFoundAndIgnored |= otherResult.WereSourcesWithEmptyNamesFoundAndIgnored;

            AddNewlyCreatedOids(otherResult.NewlyCreatedOids);
        }

        /// <summary>
        /// A null dictionary is ignored. A key already present makes Dictionary.Add throw, so
        /// merged parts must not share keys.
        /// </summary>
        public void AddNewlyCreatedOids(IDictionary<string, IList<int>> newlyCreatedOids)
        {
            if (newlyCreatedOids == null)
            {
                return;
            }

            foreach (var pair in newlyCreatedOids)
            {
                NewlyCreatedOids.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Only the empty-name flag goes to the report; the OIDs are not passed on.
        /// </summary>
        public void SubmitReport(IHeAutomaticAssignmentReportCollector reportCollector)
        {
            reportCollector.WereSourcesWithEmptyNamesFoundAndIgnored = WereSourcesWithEmptyNamesFoundAndIgnored;
        }
    }
}
