namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    /// <summary>Collects information about all the tasks performed during the automatic assignment that has to be displayed to the user afterwards in a report.</summary>
    public class HeAutomaticAssignmentReportCollector : IHeAutomaticAssignmentReportCollector
    {
        /// <summary>Gets or sets a value indicating whether sources with empty names were found and ignored.</summary>
        /// <value><c>true</c> if basins with empty names were found and ignored; otherwise, <c>false</c>.</value>
        /// <remarks>During the automatic assignment process, when domain changes are made, basins
        /// are created, copied and deleted for certain connection points. That process can
        /// encounter basins with empty names. Those basins can be created due to some lapses in
        /// the code in the past. Now such basins are found and ignored (not modified or deleted),
        /// and this flag indicates whether any such basins were found and ignored during the
        /// automatic assignment process so that a warning can be displayed to the user.</remarks>
        public bool WereSourcesWithEmptyNamesFoundAndIgnored { get; set; }
    }
}
