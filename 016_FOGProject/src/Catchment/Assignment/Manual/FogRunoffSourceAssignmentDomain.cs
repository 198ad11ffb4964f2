using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.Catchment.Assignment.Manual
{
    /// <summary>
    /// The backbone and driver of the Catchment Assignment Process.
    /// </summary>
    public abstract class FogRunoffSourceAssignmentDomain : IFogRunoffSourceAssignmentDomain
    {
        #region Readonly & Static Fields

        /// <summary>
        /// Held for the domain's whole life and handed to the reader factory on first use, so it
        /// must already be usable when the reader is first needed.
        /// </summary>
        private readonly IFogStructure m_structure;
        private DatabaseAssignmentsReader m_assignmentsReader;

        #endregion

        /// <summary>
        /// Creates a <see cref="DatabaseAssignmentsReader"/> instance based upon the structure.
        /// </summary>
        /// <param name="structure">
        /// The structure to extend.
        /// </param>
        /// <returns>
        /// A new <see cref="DatabaseAssignmentsReader"/>
        /// </returns>
        protected abstract DatabaseAssignmentsReader CreateConnectionReader(IFogStructure structure);

        /// <summary>
        /// Per element name, the IDs whose assignments have already been fetched from the database.
        /// Connection points are stored under the connection point element name, runoff sources
        /// under their own element name.
        /// </summary>
        private readonly FogNamedHashsets<string> m_includedIds = new FogNamedHashsets<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FogRunoffSourceAssignmentDomain" /> class.
        /// </summary>
        /// <param name="structure">
        /// The structure data object.
        /// </param>
        protected FogRunoffSourceAssignmentDomain(IFogStructure structure)
        {
            m_structure = structure;

            // The collection exists from construction, so callers can read AssignmentCollection
            // before anything is appended.
            AssignmentCollection = new FogRunoffSourceAssignmentCollection();
        }

        #region Properties

        private DatabaseAssignmentsReader AssignmentsReader
        {
            get
            {
                // The reader is created lazily, on first load, so the abstract factory never runs
                // from inside the base constructor, before a derived class has finished
                // initializing.
                if (m_assignmentsReader == null)
                {
                    m_assignmentsReader = CreateConnectionReader(m_structure);
                }

                return m_assignmentsReader;
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="IFogRunoffSourceAssignment" /> entities.
        /// </summary>
        public IFogRunoffSourceAssignmentCollection AssignmentCollection { get; private set; }

        #endregion

        /// <summary>
        /// Gets a value indicating whether an inlet is loaded or not.
        /// </summary>
        /// <param name="inletId">
        /// The ID to search for.
        /// </param>
        /// <returns>
        /// True or False depending on whether an inlet is loaded.
        /// </returns>
        public bool IsInletLoaded(string inletId)
        {
            return m_includedIds.ContainsItem(StructureConstants.ConnectionPoints.ELEMENT_NAME, inletId);
        }

        /// <summary>
        /// Gets a value indicating whether a runoff source has be loaded or not.
        /// </summary>
        /// <param name="elementName">
        /// Element type to look for.
        /// </param>
        /// <param name="runoffSourceId">
        /// The ID to search for.
        /// </param>
        /// <returns>
        /// True or False depending on whether a runoff source is loaded.
        /// </returns>
        public bool IsRunoffSourceLoaded(string elementName, string runoffSourceId)
        {
            return m_includedIds.ContainsItem(elementName, runoffSourceId);
        }

        /// <summary>
        /// Appends an inlet and loads all of the connections associated with the inlet.
        /// </summary>
        /// <param name="inletId">
        /// The inlet ID to append.
        /// </param>
        /// <returns>
        /// An enumerable collection of assignments.
        /// </returns>
        public IEnumerable<IFogRunoffSourceAssignment> AppendInlet(string inletId)
        {
            return AppendInlets(new[] { inletId });
        }

        /// <summary>
        /// Appends multiple inlets and loads all of the connections associated with the inlets.
        /// </summary>
        /// <param name="inletIds">
        /// The inlet IDs to append.
        /// </param>
        /// <returns>
        /// An enumerable collection of assignments.
        /// </returns>
        public IEnumerable<IFogRunoffSourceAssignment> AppendInlets(IEnumerable<string> inletIds)
        {
            var inletAssignments = AppendInletsOnly(inletIds);

            // Each inlet can pull in runoff sources of several element types, so sources are
            // grouped by element name and each name is queried once with its distinct IDs.
            foreach (var group in inletAssignments.GroupBy(assignment => assignment.SourceElementName))
            {
                AppendRunoffSourcesOnly(group.Key, group.Select(assignment => assignment.SourceId).Distinct());
            }

            // The result holds only the inlet-side rows. Rows found through the follow-up runoff
            // source load are added to the collection but are not returned.
            return inletAssignments;
        }

        private IEnumerable<IFogRunoffSourceAssignment> AppendInletsOnly(IEnumerable<string> inletIds)
        {
            // The array is taken before any ID is marked, so the loaded check sees the state
            // before this call. A duplicate ID in the input still goes to the reader twice in the
            // same query.
            var unloadedInlets = inletIds.Where(inlet => !IsInletLoaded(inlet)).ToArray();
            // When every inlet is already known, nothing is queried, so repeated appends of the
            // same inlet cost no database round trip.
            if (unloadedInlets.Length == 0)
            {
                return Enumerable.Empty<IFogRunoffSourceAssignment>();
            }

            var databaseAssignments = 
                AssignmentsReader.LoadInletAssignments(unloadedInlets).ToArray();

            // Rows are filtered before the new inlets are marked as loaded. If the order were
            // reversed, every row for these inlets would look already loaded and nothing would be
            // added.
            LoadUnloadedAssignmentsOnly(databaseAssignments);

            foreach (var inlet in unloadedInlets)
            {
                m_includedIds.AddItem(StructureConstants.ConnectionPoints.ELEMENT_NAME, inlet);
            }

            // All rows read from the database are returned, including ones skipped because the
            // other side was already loaded.
            return databaseAssignments;
        }

        /// <summary>
        /// Appends a runoff source and loads all of the connections associated with the runoff source.
        /// </summary>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="runoffSourceId">
        /// The ID to append.
        /// </param>
        /// <returns>
        /// An enumerable collection of assignments.
        /// </returns>
        public IEnumerable<IFogRunoffSourceAssignment> AppendRunoffSource(
            string elementName, string runoffSourceId)
        {
            return AppendRunoffSources(elementName, new[] { runoffSourceId });
        }

        /// <summary>
        /// Appends multiple runoff sources and loads all of the connections associated with the runoff sources.
        /// </summary>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="runoffSourceIds">
        /// The IDs to append.
        /// </param>
        /// <returns>
        /// An enumerable collection of assignments.
        /// </returns>
        public IEnumerable<IFogRunoffSourceAssignment> AppendRunoffSources(
            string elementName, IEnumerable<string> runoffSourceIds)
        {
            // Mirror of AppendInlets: the sources load first, then the inlets they reach, so both
            // sides of each link end up tracked.
            var runoffSourceAssignments = AppendRunoffSourcesOnly(elementName, runoffSourceIds);

            // Only the inlet-side load is done here, not AppendInlets, so loading does not cascade
            // further to other sources on those inlets.
            AppendInletsOnly(runoffSourceAssignments.Select(assignment => assignment.InletId).Distinct());

            return runoffSourceAssignments;
        }

        /// <summary>
        /// Appens a participant of any element name to this domain.
        /// </summary>
        /// <param name="elementName">
        /// The appleid element name.
        /// </param>
        /// <param name="ids">
        /// The ID sof the participant to apply.
        /// </param>
        /// <returns>
        /// An enumerable of newly appended assignments.
        /// </returns>
        public IEnumerable<IFogRunoffSourceAssignment> AppendParticipants(
            string elementName, IEnumerable<string> ids)
        {
            // Connection points are inlets. Every other element name is treated as a runoff source
            // type.
            if (elementName == StructureConstants.ConnectionPoints.ELEMENT_NAME)
            {
                return AppendInlets(ids);
            }
            else
            {
                return AppendRunoffSources(elementName, ids);
            }
        }

        private IEnumerable<IFogRunoffSourceAssignment> AppendRunoffSourcesOnly(
            string elementName, IEnumerable<string> runoffSourceIds)
        {
            // Loaded state is keyed by element name as well as ID, so the same ID under two
            // element names is tracked separately.
            var unloadedIds = runoffSourceIds.Where(runoffSourceId => !IsRunoffSourceLoaded(elementName, runoffSourceId)).ToArray();
            if (unloadedIds.Length == 0)
            {
                return Enumerable.Empty<IFogRunoffSourceAssignment>();
            }

            var databaseAssignments =
                AssignmentsReader.LoadRunoffSourceAssignments(elementName, unloadedIds).ToArray();

            LoadUnloadedAssignmentsOnly(databaseAssignments);

            foreach (var id in unloadedIds)
            {
                m_includedIds.AddItem(elementName, id);
            }

            return databaseAssignments;
        }

        private void LoadUnloadedAssignmentsOnly(IEnumerable<IFogRunoffSourceAssignment> databaseAssignments)
        {
            // Load all unloaded features into the container.
            foreach (var databaseAssignment in databaseAssignments)
            {
                // A row is skipped if either end is already loaded, because that earlier load
                // already brought in every row touching that end. Example: inlet A is loaded with
                // rows (A,S1) and (A,S2). Loading source S1 then returns (A,S1) again, and it is
                // not added a second time.
                if (!IsInletLoaded(databaseAssignment.InletId) &&
                    !IsRunoffSourceLoaded(databaseAssignment.SourceElementName, databaseAssignment.SourceId))
                {
                    AssignmentCollection.Add(databaseAssignment);
                }
            }
        }

        /// <summary>
        /// Reloads the domain list and maintains any changes that were made by the end user.
        /// </summary>
        public void ReloadPreservingChanges()
        {
            // Both snapshots must be taken before the clears below. Otherwise the list of IDs to
            // reload and the user's edits would be lost.
            var previouslyLoadedIDs = m_includedIds.Clone();
            var changedAssignments = AssignmentCollection.Clone();

            AssignmentCollection.Clear();
            m_includedIds.Clear();

            // Each loaded ID is re-read with only its own side, since the original load already
            // marked both ends of every link.
            foreach (var elementName in previouslyLoadedIDs.Names)
            {
                if (elementName == StructureConstants.ConnectionPoints.ELEMENT_NAME)
                {
                    AppendInletsOnly(previouslyLoadedIDs[elementName]);
                }
                else
                {
                    AppendRunoffSourcesOnly(elementName, previouslyLoadedIDs[elementName]);
                }
            }

            // Rows the user deleted are put back in place of the freshly read rows with the same
            // source and target, so the deletions survive the reload.
            AssignmentCollection.ReplaceConnectionsWithSameSourceAndTarget(
                changedAssignments.CollectRowsOfStatus(FogRowStatuses.Deleted));

            // New rows do not exist in the database yet, so they are added back after the reload.
            // Modified rows with any other status are not carried over.
            foreach (var newAssignment in changedAssignments.CollectRowsOfStatus(FogRowStatuses.New))
            {
                AssignmentCollection.Add(newAssignment);
            }
        }

        /// <summary>
        /// Adds a new assignment.
        /// </summary>
        /// <param name="inletId">
        /// The inlet ID.
        /// </param>
        /// <param name="sourceElementName">
        /// The source element name.
        /// </param>
        /// <param name="sourceId">
        /// The source ID.
        /// </param>
        /// <returns>
        /// A new <see cref="IFogRunoffSourceAssignment"/>.
        /// </returns>
        public IFogRunoffSourceAssignment AddNewAssignment(string inletId, string sourceElementName, string sourceId)
        {
            // A hand-made link starts locked, assigned and marked New, which is how it is picked
            // up later as a pending change.
            return this.AddNewAssignment(
                new FogRunoffSourceAssignment(inletId, sourceElementName, sourceId)
                {
                    IsLocked = true,
                    IsAssigned = true,
                    Status = FogRowStatuses.New
                });
        }

        /// <summary>
        /// Adds a new assignment.
        /// </summary>
        /// <param name="assignment">
        /// The assignment to add.
        /// </param>
        /// <returns>
        /// A <see cref="IFogRunoffSourceAssignment"/>
        /// </returns>
        public IFogRunoffSourceAssignment AddNewAssignment(IFogRunoffSourceAssignment assignment)
        {
            // Both ends are loaded first. If this ran after the add, a later load of either end
            // could bring the database copy of the same link back in as a duplicate.
            AppendInlet(assignment.InletId);
            AppendRunoffSource(assignment.SourceElementName, assignment.SourceId);

            // Removes any associated joins.
            foreach (var join in 
                AssignmentCollection.GetAssignmentsForSource(assignment.SourceElementName, assignment.SourceId).Where(
                    asgn => assignment.InletId == asgn.InletId).ToArray())
            {
                // The status is set to New before removal, presumably so the collection drops it
                // outright and does not treat it as a deletion to save.
                join.Status = FogRowStatuses.New;

                AssignmentCollection.Remove(join);
            }

            AssignmentCollection.Add(assignment);
            return assignment;
        }

        /// <summary>
        /// Gets a <see cref="IFogRunoffSourceAssignment"/>
        /// </summary>
        /// <param name="inletId">
        /// The inlet ID.
        /// </param>
        /// <param name="sourceElementName">
        /// The source element name.
        /// </param>
        /// <param name="sourceId">
        /// The source ID.
        /// </param>
        /// <returns>
        /// A <see cref="IFogRunoffSourceAssignment"/>  
        /// </returns>
        public IFogRunoffSourceAssignment GetAssignment(string inletId, string sourceElementName, string sourceId)
        {
            // Returns null when the source has no row for this inlet.
            return AssignmentCollection.GetAssignmentsForSource(sourceElementName, sourceId).FirstOrDefault(assignment => assignment.InletId == inletId);
        }

        /// <summary>
        /// Clears the entire list.
        /// </summary>
        public void Clear()
        {
            // Both must be cleared together. Loaded IDs with an empty collection would block any
            // future reload of those IDs.
            m_includedIds.Clear();
            AssignmentCollection.Clear();
        }

        /// <summary>
        /// Collects all assignments that have been modified.
        /// </summary>
        /// <returns>
        /// An enumerable of the collected assignments.
        /// </returns>
        public IEnumerable<IFogRunoffSourceAssignment> CollectAllAssignmentsForModifiedRunoffSources()
        {
            var filteredRows = AssignmentCollection.CollectRowsOfStatus(FogRowStatuses.New)
                // Just collect the assigned rows.  The un-assigned will be collected/judged by the
                // calling member.
                .Where(assignment => assignment.IsAssigned);

            // Collect 'Deleted' features, since they are the only one that will not be present
            // in the feature container.
            filteredRows = filteredRows.Concat(AssignmentCollection.CollectRowsOfStatus(FogRowStatuses.Deleted));

            var results = new List<IFogRunoffSourceAssignment>();
            // For each source touched by a change, every assignment involving it is returned, not
            // just the changed rows. The same row can therefore appear under each of its
            // participants.
            foreach (var group in filteredRows.ToArray().GroupBy(assignment => assignment.SourceElementName))
            {
                foreach (var sourceId in group.Select(assignment => assignment.SourceId).Distinct())
                {
                    results.AddRange(AssignmentCollection.GetAssignmentsForParticipant(group.Key, sourceId));
                }
            }

            return results;
        }

        /// <summary>
        /// Class representing the reader of a database for 'Runoff Source Assignments'.
        /// </summary>
        /// <remarks>
        /// This class is here for potential inheritors that may need specific logic with object graph.
        /// </remarks>
        protected abstract class DatabaseAssignmentsReader
        {
            /// <summary>
            /// Loads multiple <see cref="IFogRunoffSourceAssignment"/> instances that associate with
            /// an <see cref="IFogElement"/> inlet.
            /// </summary>
            /// <param name="inletIds">
            /// The inlet IDs to search for.
            /// </param>
            /// <returns>
            /// An enumerable of new <see cref="IFogRunoffSourceAssignment"/> instances that are assigned
            /// to an inlet.
            /// </returns>
            public abstract IEnumerable<IFogRunoffSourceAssignment> LoadInletAssignments(IEnumerable<string> inletIds);

            /// <summary>
            /// Loads multiple <see cref="IFogRunoffSourceAssignment"/> instances that associate with
            /// a runoff source row.
            /// </summary>
            /// <param name="elementName">
            /// The element with which to search.
            /// </param>
            /// <param name="runoffSourceIds">
            /// The IDs to search for.
            /// </param>
            /// <returns>
            /// An enumerable of new <see cref="IFogRunoffSourceAssignment"/> instances that are assigned
            /// to a runoff source.
            /// </returns>
            public abstract IEnumerable<IFogRunoffSourceAssignment> LoadRunoffSourceAssignments(string elementName, IEnumerable<string> runoffSourceIds);

            /// <summary>
            /// Initializes a new instance of the <see cref="DatabaseAssignmentsReader"/> class.
            /// </summary>
            /// <param name="structure">
            /// The structure with which we are working.
            /// </param>
            protected DatabaseAssignmentsReader(IFogStructure structure)
            {
                this.Structure = structure;
            }

            /// <summary>
            /// Gets the structure that is being used with this instance.
            /// </summary>
            protected IFogStructure Structure { get; private set; }

            /// <summary>
            /// Loads a single inlet assignment set.
            /// </summary>
            /// <param name="inletId">
            /// The inlet ID to search for.
            /// </param>
            /// <returns>
            /// An enumerable of new <see cref="IFogRunoffSourceAssignment"/> instances that are assigned
            /// to an inlet.
            /// </returns>
            public IEnumerable<IFogRunoffSourceAssignment> LoadInletAssignments(string inletId)
            {
                return LoadInletAssignments(new[] { inletId });
            }

            /// <summary>
            /// Loads a single runoff source assignment set.
            /// </summary>
            /// <param name="elementName">
            /// The element with which to search.
            /// </param>
            /// <param name="runoffSourceId">
            /// The ID to search for.
            /// </param>
            /// <returns>
            /// An enumerable of new <see cref="IFogRunoffSourceAssignment"/> instances that are assigned
            /// to a runoff source.
            /// </returns>
            public IEnumerable<IFogRunoffSourceAssignment> LoadRunoffSourceAssignments(string elementName, string runoffSourceId)
            {
                return LoadRunoffSourceAssignments(elementName, new[] { runoffSourceId });
            }

            /// <summary>
            /// Loads all runoff source assignments for a given row currently attached to a cursor.
            /// </summary>
            /// <param name="elementName">
            /// The element with which to search.
            /// </param>
            /// <param name="runoffSourceRow">
            /// The runoff source to search for.
            /// </param>
            /// <returns>
            /// An enumerable of new <see cref="IFogRunoffSourceAssignment"/> instances that are assigned
            /// to a runoff source.
            /// </returns>
            public virtual IEnumerable<IFogRunoffSourceAssignment> LoadRunoffSourceAssignments(string elementName, ESRI.ArcGIS.Geodatabase.IRow runoffSourceRow)
            {
                // The ID is read from the element's ID field, not from the row's object ID, so it
                // can be matched against IDs passed in elsewhere.
                var element = this.Structure[elementName];
                var id = element.GetRowValue<string>(runoffSourceRow, element.Fields.IDFieldName);

                return LoadRunoffSourceAssignments(elementName, id);
            }
        }
    }
}
