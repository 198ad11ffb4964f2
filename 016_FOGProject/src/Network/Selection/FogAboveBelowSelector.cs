/*
 * Traces a pipe network from one chosen pipe, either against or along the From→To manhole
 * direction, and selects the pipes and manholes it reaches in the map. Select first reads every
 * pipe row into an in-memory Network, indexed by the manhole at one end of each pipe, and marks
 * pipes and manholes that have composed structure features. A recursive walk then fills a
 * NetworkSelection, which is turned into layer selections. Parameters and Structure must be set
 * before Select is called, and SelectionCombinationMethod decides how the new result merges with
 * what is already selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Common.Utilities.Mapping;
using FOG.Interfaces;

namespace FOG.Project.Network.Selection
{
    public class FogAboveBelowSelector
    {
        #region Public methods

        /// <summary>
        /// Runs the trace and then applies it to the pipe and manhole layers; a validation
        /// exception leaves the map selection untouched because the trace runs first.
        /// </summary>
        public void Select()
        {
            NetworkSelection selection  = FindSelectionComponents();
            SelectInMap(selection);
        }

        #endregion Public methods

        #region Public properties

        /// <summary>
        /// Must be set before Select, which throws InvalidOperationException when it is null;
        /// supplies the start pipe OID, the direction and the stop-on-structure flag.
        /// </summary>
        public FogAboveBelowSelectionParameters Parameters { get; set; }

        public IFogStructure Structure { get; set; }

        /// <summary>
        /// New replaces the layer selection; Add, And and Subtract combine the traced OIDs with the
        /// current selection through GetSetOperation.
        /// </summary>
        public esriSelectionResultEnum SelectionCombinationMethod { get; set; }

        #endregion Public properties

        #region Protected classes

        /// <summary>
        /// In-memory copy of one pipe row, filled by the field mapping built in
        /// CreatePipeFieldMapping.
        /// </summary>
        protected class Pipe
        {
            public Pipe(string fromManholeId, string toManholeId, int oid, bool isStructure)
            {
                FromManholeID = fromManholeId;
                ToManholeID = toManholeId;
                OID = oid;
                IsStructure = isStructure;
            }

			public Pipe() { }

            public string FromManholeID { get; set; }

            public string ToManholeID { get; set; }

            public int OID { get; set; }

            /// <summary>
            /// Pipe identifier from the pipe ID field, used to link composed structure rows back to
            /// this pipe.
            /// </summary>
            public string ID { get; set; }

            /// <summary>
            /// Set by FindPipeStructures when a composed feature references this pipe's ID; such
            /// pipes are walked but never added to the selection.
            /// </summary>
            public bool IsStructure { get; set; }
        }

        #endregion Protected classes

        #region Private methods

        /// <summary>
        /// Throws FogValidationException when no start pipe OID is given (negative value), then
        /// picks the pair of end selectors for the chosen direction.
        /// </summary>
        private NetworkSelection FindSelectionComponents()
        {
            Validate();

            if (Parameters.StartPipeOid < 0)
            {
                throw new FogValidationException(
                    Resources.ERROR_PIPE_IS_NOT_SELECTED
                );
            }

            NetworkSelection result;

            // Above: pipes are indexed by ToManholeID and the walk moves to each pipe's
            // FromManholeID, so it finds pipes whose To end meets the current From end; below
            // swaps the two.
            if (Parameters.IsAboveDirectionSelected)
            {
                result = DoSelectAboveBelowPipes(p => p.FromManholeID, p=>p.ToManholeID);
            }
            else
            {
                result = DoSelectAboveBelowPipes(p => p.ToManholeID, p=>p.FromManholeID);
            }
            return result;
        }

        private void Validate()
        {
            if (Parameters == null)
            {
                throw new InvalidOperationException("Parameters is null");
            }
        }

        /// <summary>
        /// Builds the network, optionally prunes structures, walks from the start pipe and adds the
        /// start pipe's trailing manhole. Example below from A (M1→M2) with B (M2→M3): the walk
        /// adds A, M2, B, M3, then M1 is added here.
        /// </summary>
        private NetworkSelection DoSelectAboveBelowPipes(
            NextManholeIdLocator forwardRouter,
            NextManholeIdLocator backwardRouter
            )
        {
            // StartPipe stays null when no pipe row has the requested OID, which is reported as a
            // missing selection.
            Network nodes = GetPipesNodes(backwardRouter);
            if (nodes.StartPipe == null)
            {
                throw new FogValidationException(Resources.ERROR_PIPE_IS_NOT_SELECTED);
            }
            if (Parameters.StopOnStructure)
            {
                // Manhole structure IDs must be gathered before the walk, because FindRoute checks
                // them to stop at those manholes.
                CollectManholeStructures(nodes);
                // Removes structure pipes from the adjacency lists only; the start pipe itself is
                // still walked even if it is a structure.
                nodes.ExcludeStructures();
            }

            var selection = new NetworkSelection();
            FindRoute(nodes, selection, forwardRouter, nodes.StartPipe);
            // The first manhole must be selected as well,
            // whatever the direction of the trace.

            selection.AddManholeId(
                backwardRouter(nodes.StartPipe)
            );
            return selection;
        }

        /// <summary>
        /// Reads all pipe rows into a Network keyed by the backward end, then flags pipes that have
        /// composed structures; overridable to supply the network another way.
        /// </summary>
        protected virtual Network GetPipesNodes(NextManholeIdLocator backwardRouter)
        {
            var nodes = new Network();
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            SimpleElementFieldToClassMapping<Pipe> mapping = CreatePipeFieldMapping(pipeElement);
            CollectAllPipes(backwardRouter, mapping, nodes);
            FindPipeStructures(nodes);
            return nodes;
        }

        /// <summary>
        /// Full scan of the pipe feature class reading only the mapped fields; the query filter is
        /// released even when the scan throws.
        /// </summary>
        private void CollectAllPipes(
            NextManholeIdLocator backwardRouter,
            SimpleElementFieldToClassMapping<Pipe> mapping,
            Network nodes)
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(mapping.GetFieldNamesInvolved().ToArray()), string.Empty);
            try
            {
                using (var cursor = FOGCursor.MakeSearchCursor(pipeElement.ESRIFeatureClass, queryFilter, true))
                {
                    foreach (IRow row in cursor.Rows)
                    {
                        var pipe = new Pipe();
                        mapping.TransferMappedValues(row, pipe);
                        // The backward end is the key used for lookup, so FindRoute can ask for
                        // every pipe that starts where the current pipe ends in the walk
                        // direction.
                        string preceedingManholeId = backwardRouter(pipe);
                        nodes.AddPipe(pipe, preceedingManholeId);
                        // Matched on the row OID, so StartPipe ends up as the pipe object that was
                        // stored in the network for that row.
                        if (row.OID == Parameters.StartPipeOid)
                        {
                            nodes.StartPipe = pipe;
                        }
                    }
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(queryFilter);
            }
        }

        /// <summary>
        /// Maps the pipe ID, from-manhole and to-manhole fields as strings and the row OID onto a
        /// Pipe.
        /// </summary>
        private static SimpleElementFieldToClassMapping<Pipe> CreatePipeFieldMapping(IFogElement pipeElement)
        {
            var mapping = new SimpleElementFieldToClassMapping<Pipe>
            {
                Source = pipeElement
            };
            mapping.MapClassProperty<string>(
                StructureConstants.Pipes.PIPE_ID,
                (p, id) => p.ID = id
            );
            mapping.MapClassProperty<string>(
                StructureConstants.Pipes.FROM_MANHOLE_ID,
                (p, id) => p.FromManholeID = id
            );
            mapping.MapClassProperty<string>(
                StructureConstants.Pipes.TO_MANHOLE_ID,
                (p, id) => p.ToManholeID = id
            );
            mapping.MapOidProperty((p, oid) => p.OID = oid);
            return mapping;
        }

        /// <summary>
        /// For each composed feature-class group other than connection points and pipes, finds the
        /// field linked to the pipe ID field and marks every pipe referenced by a non-null value
        /// there as a structure.
        /// </summary>
        private void FindPipeStructures(Network network)
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
            string pipeIdFieldName = pipeElement.Fields.IDFieldName;
            try
            {
                foreach (IAssociatedGroupDescription association in pipeElement.FogObjectGroup.AssociatedGroupDescriptions.Values)
                {
                    // Only composition associations count; connection points and the pipe group
                    // itself are never treated as structures.
                    if (association.AssociatedType != fogGroupAssociationType.Composition
                        || association.GroupName == StructureConstants.ConnectionPoints.ELEMENT_NAME
                        || association.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
                        continue;
                    IFogElement element = Structure[association.GroupName];
                    if (element.ClassType == ObjectClassType.FeatureClassType)
                    {
                        for (int i = 0; i < association.FieldAssociationsCount; i++)
                        {
                            // Only the field pair whose pipe-side field is the pipe ID field links
                            // rows to pipes.
                            if (association.GetField(i) != pipeIdFieldName)
                                continue;
                            IFogField field = element.Fields[association.GetAssociatedField(i)];
                            queryFilter.SubFields = FOGCursor.MakeFieldsList(element.Fields.OIDFieldName, field.ESRIName);

                            // Rows with a null link field cannot reference a pipe, so they are
                            // filtered out in the query.
                            queryFilter.WhereClause = FogQueryConstructor.FieldIsNotNull(field.ESRIName);
                            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, queryFilter, true))
                            {
                                foreach (IRow row in cursor.Rows)
                                {
                                    // IDs not present in the network, or empty, give null from
                                    // GetPipeById and are ignored.
                                    string pipeId = (string)GdbUtils.GetRowValue(row, field.ESRIIndex);
                                    Pipe p = network.GetPipeById(pipeId);
                                    if (p != null)
                                    {
                                        p.IsStructure = true;
                                    }
                                }
                                // Leaves the field loop after the first matching field pair, so
                                // each association is queried at most once.
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(queryFilter);
            }
        }

        /// <summary>
        /// Same scan as FindPipeStructures but keyed on the manhole ID field; each referenced
        /// manhole ID is stored so the walk can stop there.
        /// </summary>
        private void CollectManholeStructures(
            Network network
            )
        {
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
            string manholeIdFieldName = manholeElement.Fields.IDFieldName;
            try
            {
                foreach (IAssociatedGroupDescription association in manholeElement.FogObjectGroup.AssociatedGroupDescriptions.Values)
                {
                    // The element is looked up before the group filters below, so every associated
                    // group name must resolve in Structure.
                    IFogElement element = Structure[association.GroupName];
                    if (association.AssociatedType != fogGroupAssociationType.Composition
                        || association.GroupName == StructureConstants.ConnectionPoints.ELEMENT_NAME
                        || association.GroupName == StructureConstants.Pipes.ELEMENT_NAME
                        || element.ClassType != ObjectClassType.FeatureClassType)
                        continue;
                    for (int i = 0; i < association.FieldAssociationsCount; i++)
                    {
                        if (association.GetField(i) != manholeIdFieldName)
                            continue;
                        IFogField field = element.Fields[association.GetAssociatedField(i)];
                        queryFilter.SubFields = FOGCursor.MakeFieldsList(element.Fields.OIDFieldName, field.ESRIName);
                        queryFilter.WhereClause = FogQueryConstructor.FieldIsNotNull(field.ESRIName);
                        using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, queryFilter, true))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                string manholeId = (string)GdbUtils.GetRowValue(row, field.ESRIIndex);
                                network.AddManholeStructureId(manholeId);
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(queryFilter);
            }
        }

        /// <summary>
        /// Depth-first walk; the set of visited manholes ends the recursion on loops, and its depth
        /// grows with the length of the traced path.
        /// </summary>
        private void FindRoute(
            Network nodes,
            NetworkSelection selection,
            NextManholeIdLocator nextManholeIDLocator,
            Pipe currentPipe
            )
        {
            // The pipe OID set ignores repeats, so a pipe reached twice is stored once.
            if (!currentPipe.IsStructure) selection.AddPipeOid(currentPipe.OID);
            string manholeId = nextManholeIDLocator(currentPipe);
            // Stops at a missing end, at a manhole already visited, or at a structure manhole when
            // stopping is enabled; a stopping manhole is not added to the selection.
            if (manholeId == null || selection.ContainsManholeId(manholeId) || (Parameters.StopOnStructure && nodes.IsStructureManhole(manholeId)))
                return;

            selection.AddManholeId(manholeId);

            // Yields nothing for manholes that no pipe is indexed under, which ends that branch.
            foreach (Pipe otherPipe in nodes.GetPipesForManholeId(manholeId))
            {
                FindRoute(
                    nodes,
                    selection,
                    nextManholeIDLocator,
                    otherPipe);
            }
        }

        /// <summary>
        /// Manholes are selected before pipes; the manhole step removes IDs from
        /// selection.ManholeNames in place.
        /// </summary>
        private void SelectInMap(NetworkSelection selection)
        {
            SelectManholesInMap(selection.ManholeNames);
            SelectPipesInMap(selection.PipeOids.ToArray());
        }

        /// <summary>
        /// Default passes no exempt groups, so every manhole with a composed structure is left out
        /// of the selection.
        /// </summary>
        protected virtual void SelectManholesInMap(HashSet<string> tracedManholes)
        {
            SelectManholesInMap(tracedManholes, null);
        }

        /// <summary>
        /// Removes from tracedManholes every manhole ID referenced by a composed feature group not
        /// listed in selectableStructures, then selects the remaining manholes; a null set does
        /// nothing.
        /// </summary>
        protected void SelectManholesInMap(HashSet<string> tracedManholes, List<string> selectableStructures)
        {
            if (tracedManholes == null)
            {
                return;
            }
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogField manholeIdField = manholeElement.Fields.IDField;
            // The workspace's own name for the character-length SQL function, so the where clause
            // also skips empty strings on each database type.
            string dotnet = ((ISQLSyntax)manholeElement.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);


            try
            {
                foreach (IAssociatedGroupDescription association in manholeElement.FogObjectGroup.AssociatedGroupDescriptions.Values)
                {
                    if (association.AssociatedType != fogGroupAssociationType.Composition
                        || association.GroupName == StructureConstants.ConnectionPoints.ELEMENT_NAME
                        || association.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
                        continue;
                    // Listed groups are exempt, so manholes that only they reference stay
                    // selectable.
                    if (selectableStructures != null && selectableStructures.Contains(association.GroupName))
                        continue;
                    IFogElement element = Structure[association.GroupName];
                    if (element.ClassType != ObjectClassType.FeatureClassType)
                        continue;
                    for (int i = 0; i < association.FieldAssociationsCount; i++)
                    {
                        if (association.GetField(i) != manholeIdField.InternalName)
                            continue;
                        IFogField field = element.Fields[association.GetAssociatedField(i)];
                        queryFilter.SubFields = FOGCursor.MakeFieldsList(element.Fields.OIDFieldName, field.ESRIName);
                        queryFilter.WhereClause = string.Format("{0} IS NOT NULL AND {1}({0})>0", field.ESRIName, dotnet);
                        using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, queryFilter, true))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                string manholeId = (string)GdbUtils.GetRowValue(row, field.ESRIIndex);
                                // Changes the caller's set; an ID that is not in it is ignored.
                                tracedManholes.Remove(manholeId);
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(queryFilter);
            }

            // An empty OID array here goes through the empty-selection rule in
            // SelectFeaturesInMap.
            SelectFeaturesInMap(
                manholeElement,
                CreateManholesOidArray(tracedManholes)
                );
            manholeElement.Refresh(esriViewDrawPhase.esriViewGeoSelection);
        }

        private void SelectPipesInMap(int[] selectedOids)
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            SelectFeaturesInMap(pipeElement, selectedOids);
            pipeElement.Refresh(esriViewDrawPhase.esriViewGeoSelection);
        }

        /// <summary>
        /// Applies one OID list to one layer according to SelectionCombinationMethod.
        /// </summary>
        private void SelectFeaturesInMap(IFogElement element, int[] selectedOids)
        {
            // When there are no OIDs the layer selection is cleared for a New or And combination
            // and otherwise left as it is. AddList reads from the first element, so an empty array
            // cannot be passed.
            if (selectedOids.Length > 0)
            {
                var featureSelection = (IFeatureSelection)element.ESRIFeatureLayer;
                // Starts from an empty ID-set selection on the feature class, which is then filled
                // with exactly the given OIDs.
                ISelectionSet selectionSet = element.ESRIFeatureClass.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);
                selectionSet.AddList(selectedOids.Length, ref selectedOids[0]);
                // For Add, And and Subtract the new set is combined with the layer's current
                // selection; for New it replaces it.
                if (SelectionCombinationMethod != esriSelectionResultEnum.esriSelectionResultNew)
                {
                    ISelectionSet base_selectionSet = featureSelection.SelectionSet;
                    esriSetOperation op = GetSetOperation(SelectionCombinationMethod);
                    // Combine returns a new set through the out argument, which is then assigned
                    // back to the layer.
                    base_selectionSet.Combine(selectionSet, op, out base_selectionSet);
                    featureSelection.SelectionSet = base_selectionSet;
                }
                else
                {
                    featureSelection.SelectionSet = selectionSet;
                }
            }
            else if (SelectionCombinationMethod == esriSelectionResultEnum.esriSelectionResultNew
                || SelectionCombinationMethod == esriSelectionResultEnum.esriSelectionResultAnd)
            {
                ((IFeatureSelection)element.ESRIFeatureLayer).Clear();
            }
        }

        /// <summary>
        /// Maps Add to union, And to intersection and Subtract to difference; every other value
        /// falls back to union.
        /// </summary>
        private esriSetOperation GetSetOperation(esriSelectionResultEnum esriSelectionResultEnum)
        {
            switch (esriSelectionResultEnum)
            {
                case esriSelectionResultEnum.esriSelectionResultAdd:
                    return esriSetOperation.esriSetUnion;
                case esriSelectionResultEnum.esriSelectionResultAnd:
                    return esriSetOperation.esriSetIntersection;
                case esriSelectionResultEnum.esriSelectionResultSubtract:
                    return esriSetOperation.esriSetDifference;
            }
            return esriSetOperation.esriSetUnion;
        }

        /// <summary>
        /// Scans every manhole row with a non-empty ID and keeps the OIDs whose ID is in the set;
        /// rows sharing one ID are all returned.
        /// </summary>
        private int[] CreateManholesOidArray(HashSet<string> manholeIds)
        {
            var tracedOIDs = new List<int>(manholeIds.Count);
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogField manholeIdField = manholeElement.Fields.IDField;
            string dotnet = ((ISQLSyntax)manholeElement.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholeElement.Fields.OIDFieldName, manholeIdField.ESRIName),
                string.Format("{0} IS NOT NULL AND ({1}({0})>0)", manholeIdField.ESRIName, dotnet));
            using (var cursor = FOGCursor.MakeSearchCursor(manholeElement.ESRITable, queryFilter, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    string manholeId = (string)GdbUtils.GetRowValue(row, manholeIdField.ESRIIndex);
                    if (manholeIds.Contains(manholeId))
                    {
                        tracedOIDs.Add(row.OID);
                    }
                }
            }
            CommonUtils.ReleaseComObject(queryFilter);

            return tracedOIDs.ToArray();
        }

        /// <summary>
        /// Picks one end manhole ID of a pipe; a forward and a backward pair decide the trace
        /// direction.
        /// </summary>
        protected delegate string NextManholeIdLocator(Pipe pipe);

        /// <summary>
        /// Pipe graph used by the trace: pipes indexed by the manhole at their backward end, pipes
        /// by ID, and manhole IDs that carry structures.
        /// </summary>
        protected class Network
        {
            /// <summary>
            /// Adjacency lists; a pipe with an empty backward end is in no list and is reached only
            /// as the start pipe.
            /// </summary>
            private readonly Dictionary<string, List<Pipe>> m_pipesByManholeId = new Dictionary<string, List<Pipe>>();
            /// <summary>
            /// One pipe per ID; a later pipe with the same ID replaces the earlier one.
            /// </summary>
            private readonly Dictionary<string, Pipe> m_pipesById = new Dictionary<string, Pipe>();
            private readonly HashSet<string> m_manholeStructures = new HashSet<string>();

            public Pipe StartPipe { get; set; }

            /// <summary>
            /// Throws ArgumentNullException for a null pipe; otherwise adds it to the list for its
            /// backward manhole and to the ID index when those values are non-empty.
            /// </summary>
            public void AddPipe(Pipe pipe, string preceedingManholeId)
            {
                if (pipe == null)
                {
                    throw new ArgumentNullException("pipe");
                }
                if (!string.IsNullOrEmpty(preceedingManholeId))
                {
                    List<Pipe> pipesList;
                    if (!m_pipesByManholeId.TryGetValue(preceedingManholeId, out pipesList))
                    {
                        m_pipesByManholeId.Add(preceedingManholeId, pipesList = new List<Pipe>());
                    }
                    pipesList.Add(pipe);
                }
                if (!string.IsNullOrEmpty(pipe.ID))
                {
                    m_pipesById[pipe.ID] = pipe;
                }
            }

            public IEnumerable<Pipe> GetPipesForManholeId(string manholeId)
            {
                List<Pipe> list;
                if (m_pipesByManholeId.TryGetValue(manholeId, out list))
                {
                    return list;
                }
                return Enumerable.Empty<Pipe>();
            }

            /// <summary>
            /// Pipes with a non-empty ID, one per ID as kept by the ID index.
            /// </summary>
            public IEnumerable<Pipe> PipesWithValidId
            {
                get { return m_pipesById.Values; }
            }

            public Pipe GetPipeById(string pipeId)
            {
                if (string.IsNullOrEmpty(pipeId)) return null;
                Pipe result;
                m_pipesById.TryGetValue(pipeId, out result);
                return result;
            }

            /// <summary>
            /// Removes structure pipes from every adjacency list so the walk never enters them from
            /// a manhole.
            /// </summary>
            public void ExcludeStructures()
            {
                foreach (IList<Pipe> list in m_pipesByManholeId.Values)
                {
                    // The index only moves on when nothing was removed, so the element that slides
                    // into a removed slot is checked too.
                    for (int i = 0; i < list.Count; )
                    {
                        if (list[i].IsStructure)
                        {
                            list.RemoveAt(i);
                        }
                        else i++;
                    }
                }
            }

            public void AddManholeStructureId(string manholeId)
            {
                if (!m_manholeStructures.Contains(manholeId))
                {
                    m_manholeStructures.Add(manholeId);
                }
            }

            public bool IsStructureManhole(string manholeId)
            {
                return m_manholeStructures.Contains(manholeId);
            }
        }

        /// <summary>
        /// Result of a trace: manhole IDs and pipe OIDs, both as sets so repeats are dropped.
        /// </summary>
        public class NetworkSelection
        {
            public NetworkSelection()
            {
                ManholeNames = new HashSet<string>();
                PipeOids = new HashSet<int>();
            }

            /// <summary>
            /// XmlSerializer skips both sets.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public HashSet<string> ManholeNames { get; private set; }

            [System.Xml.Serialization.XmlIgnore]
            public HashSet<int> PipeOids { get; private set; }

            public void AddPipeOid(int pipeOid)
            {
                PipeOids.Add(pipeOid);
            }

            public bool ContainsManholeId(string manholeId)
            {
                return ManholeNames.Contains(manholeId);
            }

            public void AddManholeId(string manholeId)
            {
                // Null or empty IDs are not stored, so they never count as visited in FindRoute.
                if (string.IsNullOrEmpty(manholeId)) return;
                ManholeNames.Add(manholeId);
            }
        }

        #endregion Private methods
    }
}
