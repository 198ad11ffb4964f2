#region Using Directives
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
#endregion

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    /// <summary>
    /// Accumulates created sources and affected existing sources across class assigners.
    /// </summary>
    public class HeRunoffSourceClassAssignerResults : IHeRunoffSourceClassAssignerResults
    {
        public HeRunoffSourceClassAssignerResults()
        {
            NewlyCreatedSources = new List<IRunoffAreaDescription>();
            m_existingSourcesAffected = new List<IFogRowName>();
        }

        public List<IRunoffAreaDescription> NewlyCreatedSources { get; private set; }
        private IEnumerable<IFogRowName> m_existingSourcesAffected;
        public IEnumerable<IFogRowName> ExistingSourcesAffected 
        { 
            get
            {
                return m_existingSourcesAffected;
            }
            set
            {
                // Assignments are copied into a new list (null gives an empty one), so the cast in
                // Add always finds a List.
                m_existingSourcesAffected = value != null ? value.ToList() : new List<IFogRowName>();
            }
        }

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
        /// The flag is OR-ed, and both lists are appended; duplicates are not removed.
        /// </summary>
        public void Add(IHeRunoffSourceClassAssignerResults otherResults)
        {
            WereSourcesWithEmptyNamesFoundAndIgnored |= otherResults.WereSourcesWithEmptyNamesFoundAndIgnored;

            NewlyCreatedSources.AddRange(otherResults.NewlyCreatedSources);
            ((List<IFogRowName>)m_existingSourcesAffected).AddRange(otherResults.ExistingSourcesAffected);
        }
    }
}
