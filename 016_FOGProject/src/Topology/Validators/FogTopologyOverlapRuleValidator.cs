/*
 * Finds areas where polygon features overlap, both within one feature class and between two
 * feature classes of an overlap topology rule, and reports them as topology errors. Validate
 * checks the rule and then walks every unordered pair of participant classes, including each class
 * paired with itself, through one shared intersection constructor. Each class is filtered to the
 * current extent when that extent is non-empty. For each pair, FlexibleOverlapFinder hands the
 * work to a self-overlap finder or a two-class finder, and these turn each exterior ring of each
 * intersection feature into an error that names the features involved. All raw errors then pass
 * through chained generations: a region where two errors overlap becomes one error carrying both
 * errors' OIDs, and that region is cut out of the errors it came from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Common.Utilities.Quick.Intersections;
using FOG.Interfaces;
using FOG.Project.Topology;

namespace FOG.Project.Topology.Validators {
    /// <summary>
    /// Handles only IFogTopologyOverlapRule rules. It uses the base members Rule, CurrentExtent,
    /// ProgressDialog, IntersectionConstructor and Errors, and adds every error it reports to
    /// Errors.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class FogTopologyOverlapRuleValidator : FogTopologyRuleValidator {
        /// <summary>
        /// Both dependencies go to the base class. The intersection constructor is later shared by
        /// every overlap finder, which changes its settings for each pair.
        /// </summary>
        public FogTopologyOverlapRuleValidator(
                    IFogElementGeometryValidator geometryValidator,
                    IQuickIntersectionClassConstructor intersectionConstructor)
            : base(geometryValidator, intersectionConstructor) {
        }


        /// <summary>
        /// Both checks throw InvalidOperationException before Initialize runs, so a missing or
        /// wrongly typed rule leaves the validator untouched.
        /// </summary>
        public override void Validate() {
            IFogTopologyRule rule = Rule;
            if (rule == null) {
                throw new InvalidOperationException("Rule is not specified");
            }

            if (!(rule is IFogTopologyOverlapRule)) {
                throw new InvalidOperationException("Rule must be of IFogTopologyOverlapRule type");
            }

            Initialize();

            ValidateAreaNoOverlap((IFogTopologyOverlapRule)rule);
        }

        /// <summary>
        /// Builds the participant list, collects raw errors from every class pair, then merges
        /// overlapping errors and adds the result to Errors.
        /// </summary>
        private void ValidateAreaNoOverlap(IFogTopologyOverlapRule rule) {
            // Classes whose FeatureClass is null are dropped without notice.
            // ThrowNullFeatureClassesException is reached only when none remain.
            var topologyFeatureClasses = (from topoFeatureClass in rule.TopologyFeatureClasses
                                          where topoFeatureClass.FeatureClass != null
                                          select topoFeatureClass).ToList();
            if (!topologyFeatureClasses.Any()) {
                ThrowNullFeatureClassesException();
            }

            // For each class, in the rule's order, this reads the spatial reference, projects a
            // copy of CurrentExtent into it, and builds an intersects spatial filter on that
            // class's shape field. When the projected extent is null or empty, Filter stays null.
            // Each class thus gets its own filter in its own coordinates.
            ValidationParticipantClass[] participantClasses = (from topologyFeatureClass in topologyFeatureClasses
                                                               select new { topologyFeatureClass, featureClass = topologyFeatureClass.FeatureClass }
                    into a
                                                               select new {
                                                                   a,
                                                                   featureClassSpatialReference = a.featureClass.GetSpatialReference()
                                                               }
                    into a
                                                               select new { a, currentExtent = CurrentExtent.CopyAndProject(a.featureClassSpatialReference) }
                    into a
                                                               select new {
                                                                   // Each "into a" wraps the previous anonymous object,
                                                                   // so a.a.a.featureClass and
                                                                   // a.a.a.a.topologyFeatureClass reach back through
                                                                   // the earlier steps.
                                                                   a,
                                                                   queryFilter = !a.currentExtent.IsNullOrEmpty()
                                                                       ? new SpatialFilterClass {
                                                                           Geometry = a.currentExtent,
                                                                           GeometryField = a.a.a.featureClass.ShapeFieldName,
                                                                           SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects
                                                                       }
                                                                       : null
                                                               }
                    into a
                                                               select new ValidationParticipantClass() {
                                                                   TopologyClass = a.a.a.a.topologyFeatureClass,
                                                                   Filter = a.queryFilter
                                                               })
                .ToArray();

            // Reserves n + 2 shares for n participants: one per outer-loop class, plus one used by
            // error post-processing. For n = 3 that is 5 shares.
            ProgressDialog.PrepareSimpleTaskSharing(participantClasses.Length + 2);

            // Raw errors from all pairs are gathered here first. Overlaps between errors are
            // resolved only after every pair is done.
            var foundErrors = new List<FogTopologyError>();

            // These settings are kept across every pair. OverlapBetweenTwoClassesFinder calls
            // ResetToDefault on the shared constructor and then puts them back.
            IntersectionConstructor.AttributeJoiningPolicy = QuickIntersectionAttributes.SmallClassAttributes;
            IntersectionConstructor.OutputGeometryType = QuickIntersectionOutputGeometry.PolygonType;
            // One finder serves every pair. Only ProgressBar and the two participants change
            // between iterations.
            var overlapFinder = new FlexibleOverlapFinder {
                IntersectionConstructor = IntersectionConstructor,
                Rule = rule
            };

            // Because j starts at i, each unordered pair is visited once and each class meets
            // itself once. For n = 3 the pairs are (0,0), (0,1), (0,2), (1,1), (1,2), (2,2), which
            // is n(n+1)/2 = 6.
            for (int i = 0; i < participantClasses.Length; i++) {
                using (IFogProgressBar progressBarOfThisClass = ProgressDialog.CreateShareCoverer()) {
                    progressBarOfThisClass.Message =
                        rule.Name + Environment.NewLine +
                        FogTopologyFeatureClass.GetFeatureClassName(participantClasses[i].TopologyClass.FeatureClass);
                    // Reserves n - i + 1 shares. The inner loop uses n - i of them, one per pair
                    // starting at class i.
                    progressBarOfThisClass.PrepareSimpleTaskSharing(participantClasses.Length - i + 1);

                    for (int j = i; j < participantClasses.Length; j++) {
                        using (IFogProgressBar progressBarOfClassesPair = progressBarOfThisClass.CreateShareCoverer()) {
                            overlapFinder.ProgressBar = progressBarOfClassesPair;
                            overlapFinder.Participant1 = participantClasses[i];
                            // When j == i both properties hold the same object, which sends
                            // FlexibleOverlapFinder down the self-overlap path.
                            overlapFinder.Participant2 = participantClasses[j];

                            // A failed intersection throws FogTopologyWarningException out of
                            // Validate, and errors already gathered in foundErrors are not added
                            // to Errors.
                            List<FogTopologyError> errorListOfClassesPair = overlapFinder.CheckForOverlappingsBetweenClasses();
                            foundErrors.AddRange(errorListOfClassesPair);
                        }
                    }
                }
            }

            // With no raw errors, post-processing is skipped entirely and its reserved share is
            // never used.
            if (foundErrors.Count > 0) {
                using (var shareCoverer = ProgressDialog.CreateShareCoverer()) {
                    shareCoverer.Initialize(rule.Name, 1.0);

                    // The constructor registers all raw errors at once. Run then performs the
                    // overlap splitting across generations.
                    var errorsProcessor = new OverlapErrorsProcessor(foundErrors);
                    errorsProcessor.Run();

                    // Enumerating GetProcessed replaces each yielded error's Shape with its
                    // trimmed geometry, and errors trimmed to nothing are left out.
                    foreach (IFogTopologyError error in errorsProcessor.GetProcessed()) {
                        Errors.Add(error);
                    }
                }
            }
        }

        #region Classes

        /// <summary>
        /// Pairs a topology class with its extent filter. Filter is null when the projected current
        /// extent was null or empty. FlexibleOverlapFinder compares instances by reference.
        /// </summary>
        private class ValidationParticipantClass {
            public IFogTopologyFeatureClass TopologyClass { get; set; }
            public IQueryFilter Filter { get; set; }
        }

        /// <summary>
        /// Builds the first generation with geometry folded into each ID hash, so the shape's hash
        /// code counts along with the OIDs. KeyedCollection.Add throws ArgumentException if two
        /// registered errors produce IDs that compare equal.
        /// </summary>
        private class OverlapErrorsProcessor {
            public OverlapErrorsProcessor(IList<FogTopologyError> topologyErrorList) {
                mainGeneration = new Generation(topologyErrorList, true);
            }

            private Generation mainGeneration;

            /// <summary>
            /// Run must come before GetProcessed. Without it there is no next generation, and
            /// GetProcessed yields each raw error with an untrimmed copy of its shape.
            /// </summary>
            public void Run() {
                mainGeneration.ProcessRegisteredTopologyErrors();
            }

            /// <summary>
            /// Walks the generation chain from the first one, yielding the surviving errors of
            /// each. It stops at a generation with no successor or at an empty successor. Nothing
            /// is yielded when the first generation is empty.
            /// </summary>
            public IEnumerable<FogTopologyError> GetProcessed() {
                if (mainGeneration != null && !mainGeneration.IsEmpty) {
                    Generation generation = mainGeneration;
                    do {
                        foreach (FogTopologyError error in generation.GetTopologyErrors()) {
                            yield return error;
                        }

                        if (!generation.HasNextGeneration) {
                            break;
                        }

                        generation = generation.NextGeneration;
                    } while (!generation.IsEmpty);
                }
            }

            /// <summary>
            /// One level of overlap resolution. Its errors are compared pairwise, and the regions
            /// where they overlap are registered in NextGeneration, which processes its own errors
            /// in turn.
            /// </summary>
            private class Generation {
                /// <summary>
                /// Only the first generation passes true here. Later generations use the protected
                /// constructor, so their IDs depend on OIDs alone, which lets the Contains lookup
                /// on NextGeneration match a combination that was already seen.
                /// </summary>
                public Generation(IEnumerable<FogTopologyError> errorList, bool includeGeometryToHash)
                    : this() {
                    IncludeGeometryToHash = includeGeometryToHash;

                    foreach (FogTopologyError error in errorList) {
                        Register(error);
                    }
                }

                protected Generation() { }

                /// <summary>
                /// Keyed by TopologyErrorId and kept in insertion order. The indexer takes either a
                /// position or an ID.
                /// </summary>
                private readonly TopologyErrorCollection topologyErrors = new TopologyErrorCollection();

                public Generation NextGeneration { get; private set; }

                public bool HasNextGeneration { get { return NextGeneration != null; } }

                public bool IsEmpty { get { return topologyErrors.Count == 0; } }

                private bool IncludeGeometryToHash { get; set; }

                /// <summary>
                /// Builds the ID using this generation's IncludeGeometryToHash setting.
                /// </summary>
                private void Register(FogTopologyError topologyError) {
                    Register(topologyError, TopologyErrorId.Create(topologyError, IncludeGeometryToHash));
                }

                /// <summary>
                /// This overload lets a caller reuse an ID it has already computed.
                /// </summary>
                private void Register(FogTopologyError topologyError, TopologyErrorId topologyErrorId) {
                    var topologyErrorInfo = new TopologyErrorInfo(topologyError, topologyErrorId);
                    topologyErrors.Add(topologyErrorInfo);
                }

                /// <summary>
                /// For every pair (i, j &gt; i), computes the 2D intersection of the two errors'
                /// original shapes. A non-empty result becomes a next-generation error with the
                /// OIDs of both errors and is subtracted from each error's ModifiedGeometry. For
                /// example, if A and B overlap in region R, then R joins the next generation and is
                /// cut out of A and B. The next generation is then processed recursively, so
                /// overlaps of overlaps are handled the same way.
                /// </summary>
                public void ProcessRegisteredTopologyErrors() {
                    // With zero or one error there is nothing to compare, no next generation is
                    // built, and the recursion ends here.
                    if (topologyErrors.Count > 1) {
                        Int32 i;
                        TopologyErrorInfo error1;
                        for (i = 0; i < this.topologyErrors.Count; i++) {
                            error1 = this.topologyErrors[i];
                            // An error whose remaining geometry was already cut away completely
                            // takes no further part as the first error of a pair.
                            if (!IsModifiedGeometryEmpty(error1.Id)) {
                                // These interfaces come from the original Shape, not from
                                // ModifiedGeometry, so intersections are always computed on the
                                // full, untrimmed shape.
                                ISpatialReference error1Sr = error1.Error.Shape.SpatialReference;
                                IRelationalOperator error1RelOp = (IRelationalOperator)error1.Error.Shape;
                                ITopologicalOperator error1TopOp = (ITopologicalOperator)error1.Error.Shape;
                                for (Int32 j = i + 1; j < topologyErrors.Count; j++) {
                                    TopologyErrorInfo error2 = topologyErrors[j];
                                    FogTopologyError nextError = null;
                                    TopologyErrorId idOfNextError = null;
                                    // Once a next generation exists, the combined OID ID is
                                    // computed first. A combination that is already registered
                                    // then skips the costly Disjoint and Intersect calls.
                                    if (HasNextGeneration) {
                                        nextError = new FogTopologyError();
                                        foreach (IGrouping<IFogTopologyFeatureClass, int> o in error1.Error.OidsGroupedByTopologyClass) {
                                            nextError.AddInvolvedOidsOfClass(o.Key, o);
                                        }
                                        foreach (IGrouping<IFogTopologyFeatureClass, int> o in error2.Error.OidsGroupedByTopologyClass) {
                                            nextError.AddInvolvedOidsOfClass(o.Key, o);
                                        }

                                        idOfNextError = TopologyErrorId.Create(nextError, false);
                                        // The same OID combination was already found through
                                        // another pair. Its region is cut out of both errors
                                        // instead of being intersected and registered again, which
                                        // would make Add throw on the duplicate key.
                                        if (NextGeneration.topologyErrors.Contains(idOfNextError)) {
                                            var existingError = NextGeneration.topologyErrors[idOfNextError];
                                            if (!error1.ModifiedGeometry.IsEmpty) {
                                                error1.ModifiedGeometry = GetDifference(error1.ModifiedGeometry,
                                                    existingError.ModifiedGeometry);
                                            }
                                            if (!error2.ModifiedGeometry.IsEmpty) {
                                                error2.ModifiedGeometry = GetDifference(error2.ModifiedGeometry,
                                                    existingError.ModifiedGeometry);
                                            }

                                            continue;
                                        }
                                    }

                                    // Works on a copy so that projecting into error1's spatial
                                    // reference leaves error2's own shape unchanged.
                                    IGeometry error2Shape = error2.Error.Shape.CreateCopy();
                                    GeometryUtils.Project(error2Shape, error1Sr);
                                    // Disjoint is a cheap test that rules out most pairs before
                                    // Intersect runs.
                                    if (!error1RelOp.Disjoint(error2Shape)) {
                                        // Asking for dimension 2 keeps only area overlap. Shapes
                                        // that only touch along an edge or at a point give an
                                        // empty result and are ignored.
                                        IGeometry intersections = error1TopOp.Intersect(error2Shape, esriGeometryDimension.esriGeometry2Dimension);
                                        if (!intersections.IsEmpty) {
                                            GeometryUtils.BuildSpatialIndex(intersections);
                                            // nextError is still null when no next generation
                                            // existed at the start of this pair, so the combined
                                            // OIDs are gathered here instead.
                                            if (nextError == null) {
                                                nextError = new FogTopologyError();
                                                foreach (IGrouping<IFogTopologyFeatureClass, int> p in error1.Error.OidsGroupedByTopologyClass) {
                                                    nextError.AddInvolvedOidsOfClass(p.Key, p);
                                                }
                                                foreach (IGrouping<IFogTopologyFeatureClass, int> p in error2.Error.OidsGroupedByTopologyClass) {
                                                    nextError.AddInvolvedOidsOfClass(p.Key, p);
                                                }
                                            }
                                            // The shared region takes the first error's rule and
                                            // the intersection as its shape.
                                            nextError.Rule = error1.Error.Rule;
                                            nextError.Shape = intersections;
                                            // Removes the shared region from both parents, so each
                                            // area is reported once, under the error with the most
                                            // OIDs.
                                            if (!error1.ModifiedGeometry.IsEmpty) {
                                                error1.ModifiedGeometry = GetDifference(error1.ModifiedGeometry, intersections);
                                            }
                                            if (!error2.ModifiedGeometry.IsEmpty) {
                                                error2.ModifiedGeometry = GetDifference(error2.ModifiedGeometry, intersections);
                                            }

                                            // Created on the first intersection found, with an
                                            // empty collection and IncludeGeometryToHash false.
                                            if (!HasNextGeneration) {
                                                NextGeneration = new Generation();
                                            }
                                            // idOfNextError is non-null only if the next
                                            // generation existed before this pair. In that case it
                                            // is reused instead of being rebuilt.
                                            if (idOfNextError == null) {
                                                NextGeneration.Register(nextError);
                                            } else {
                                                NextGeneration.Register(nextError, idOfNextError);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The recursion goes one level deeper per generation and stops when a
                        // generation has at most one error or finds no intersections.
                        if (HasNextGeneration && !NextGeneration.IsEmpty) {
                            NextGeneration.ProcessRegisteredTopologyErrors();
                        }
                    }
                }

                /// <summary>
                /// Yields only errors with remaining geometry. As a side effect it writes that
                /// geometry into Error.Shape, so the error objects are changed as they are
                /// enumerated.
                /// </summary>
                public IEnumerable<FogTopologyError> GetTopologyErrors() {
                    foreach (var errorInfo in topologyErrors) {
                        if (!errorInfo.ModifiedGeometry.IsNullOrEmpty()) {
                            errorInfo.Error.Shape = errorInfo.ModifiedGeometry;

                            yield return errorInfo.Error;
                        }
                    }
                }

                /// <summary>
                /// Returns source minus other through ITopologicalOperator.Difference, with the
                /// result kept in source's geometry type.
                /// </summary>
                private static IGeometry GetDifference(IGeometry source, IGeometry other) {
                    return ((ITopologicalOperator)source).Difference(other);
                }

                /// <summary>
                /// Looks the error up by its ID, which finds the registered item carrying that key.
                /// </summary>
                private bool IsModifiedGeometryEmpty(TopologyErrorId topologyErrorId) {
                    return topologyErrors[topologyErrorId].ModifiedGeometry.IsEmpty;
                }

                /// <summary>
                /// Identity of an error, made from its OIDs grouped by topology class plus a
                /// precomputed hash. The hash may also include the shape.
                /// </summary>
                private class TopologyErrorId : IEquatable<TopologyErrorId> {
                    private TopologyErrorId() { }

                    public override bool Equals(object obj) {
                        return Equals(obj as TopologyErrorId);
                    }

                    public override int GetHashCode() {
                        return hashCode;
                    }

                    /// <summary>
                    /// Checks reference identity, then the stored hash. When both IDs have the same
                    /// number of classes, every class of this ID must appear in the other with an
                    /// equal OID collection.
                    /// </summary>
                    public bool Equals(TopologyErrorId other) {
                        if (other == null) {
                            return false;
                        }

                        if (ReferenceEquals(this, other)) {
                            return true;
                        }

                        // Different hashes mean different IDs, so the element comparison is
                        // skipped.
                        if (hashCode != other.hashCode) {
                            return false;
                        }

                        if (errorData.Count == other.errorData.Count) {
                            foreach (IGrouping<IFogTopologyFeatureClass, int> feature in errorData) {
                                if (other.errorData.Contains(feature.Key)) {
                                    if (Equal(feature, other.errorData[feature.Key])) {
                                        continue;
                                    }

                                    return false;
                                }

                                return false;
                            }
                        }

                        return true;
                    }


                    /// <summary>
                    /// Throws ArgumentNullException for a null error and ArgumentException when it
                    /// has no OID grouping. The hash starts from the number of classes, optionally
                    /// XORs the shape's hash code, then XORs one value per class: the class name's
                    /// hash XORed with each of its OIDs. For a class with OIDs 4 and 6, that value
                    /// is name hash ^ 4 ^ 6. Since XOR is order-free, OID order does not change the
                    /// result.
                    /// </summary>
                    public static TopologyErrorId Create(FogTopologyError error, bool includeGeometry) {
                        if (error == null) {
                            throw new ArgumentNullException("error");
                        }

                        if (error.OidsGroupedByTopologyClass == null) {
                            throw new ArgumentException("Topology error does not contain an information about features");
                        }

                        TopologyErrorId errorId = new TopologyErrorId {errorData = error.OidsGroupedByTopologyClass};
                        // ILookup.Count counts the keys, meaning the classes, not the OIDs.
                        int hash = error.OidsGroupedByTopologyClass.Count;
                        if (includeGeometry && error.Shape != null) {
                            hash ^= error.Shape.GetHashCode();
                        }

                        int featureClassNameHash;
                        foreach (IGrouping<IFogTopologyFeatureClass, int> feature in error.OidsGroupedByTopologyClass) {
                            featureClassNameHash = GetFeatureClassName(feature.Key).GetHashCode();
                            foreach (int oid in feature) {
                                featureClassNameHash ^= oid;
                            }

                            hash ^= featureClassNameHash;
                        }

                        errorId.hashCode = hash;
                        return errorId;
                    }

                    /// <summary>
                    /// A null class maps to string.Empty instead of dereferencing FeatureClass.
                    /// </summary>
                    private static string GetFeatureClassName(IFogTopologyFeatureClass topologyFeatureClass) {
                        return topologyFeatureClass == null ? string.Empty : topologyFeatureClass.FeatureClass.GetFeatureClassName();
                    }

                    private ILookup<IFogTopologyFeatureClass, int> errorData;
                    private int hashCode;

                    /// <summary>
                    /// Order-insensitive comparison: the counts must match and each value of first
                    /// must appear somewhere in second.
                    /// </summary>
                    private static bool Equal(IEnumerable<int> first, IEnumerable<int> second) {
                        if (first.Count() != second.Count()) {
                            return false;
                        }

                        using (IEnumerator<int> enumerator = first.GetEnumerator()) {
                            while (enumerator.MoveNext()) {
                                if (!second.Contains(enumerator.Current)) {
                                    return false;
                                }
                            }
                        }

                        return true;
                    }
                }

                /// <summary>
                /// Pairs an error with its ID and with the geometry that remains after shared
                /// regions are cut away.
                /// </summary>
                private class TopologyErrorInfo {
                    public TopologyErrorInfo(FogTopologyError error, TopologyErrorId errorId) {
                        Error = error;
                        Id = errorId;
                    }

                    public TopologyErrorId Id { get; private set; }

                    public FogTopologyError Error { get; private set; }

                    /// <summary>
                    /// Lazily copies Error.Shape on first access. Trimming therefore changes only
                    /// the copy, while intersections keep using the original shape until
                    /// GetTopologyErrors overwrites it. Setting null throws ArgumentNullException.
                    /// </summary>
                    public IGeometry ModifiedGeometry {
                        get {
                            if (modifiedGeometry == null) {
                                modifiedGeometry = Error.Shape.CreateCopy();
                            }
                            return modifiedGeometry;
                        }
                        set {
                            if (value == null) {
                                throw new ArgumentNullException("value");
                            }

                            modifiedGeometry = value;
                        }
                    }

                    private IGeometry modifiedGeometry;
                }

                /// <summary>
                /// Keys each item by its Id, so lookups go through TopologyErrorId.Equals and
                /// GetHashCode.
                /// </summary>
                private class TopologyErrorCollection : System.Collections.ObjectModel.KeyedCollection<TopologyErrorId, TopologyErrorInfo> {
                    protected override TopologyErrorId GetKeyForItem(TopologyErrorInfo item) {
                        return item.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the settings every finder shares: progress bar, intersection constructor and rule.
        /// </summary>
        private abstract class SimpleOverlapFinder {
            public IFogProgressBar ProgressBar { get; set; }

            public IQuickIntersectionClassConstructor IntersectionConstructor { get; set; }

            public IFogTopologyOverlapRule Rule { get; set; }

            /// <summary>
            /// The tolerance comes from the dataset's own spatial reference.
            /// </summary>
            protected double GetClusterTolerance(IFeatureClass dataset) {
                return GeometryUtils.GetSpatialReferenceTolerance(dataset.GetSpatialReference());
            }

        }

        /// <summary>
        /// Routes each pair to the self-overlap finder or the two-class finder. Both are created
        /// once and reused for every pair.
        /// </summary>
        private class FlexibleOverlapFinder : SimpleOverlapFinder {
            public ValidationParticipantClass Participant1 { get; set; }

            public ValidationParticipantClass Participant2 { get; set; }

            private OverlapBetweenTwoClassesFinder TwoClassOverlapFinder { get; set; }

            private SingleClassOverlapFinder SingleClassOverlapFinder { get; set; }

            public FlexibleOverlapFinder() {
                TwoClassOverlapFinder = new OverlapBetweenTwoClassesFinder();
                SingleClassOverlapFinder = new SingleClassOverlapFinder();
            }

            public List<FogTopologyError> CheckForOverlappingsBetweenClasses() {
                // ValidationParticipantClass does not override equality, so this is a reference
                // comparison and is true only when the loop passed the same element twice.
                if (Participant1 == Participant2) {
                    InitializeOverlapFinder(SingleClassOverlapFinder);
                    SingleClassOverlapFinder.Participant = Participant1;
                    return SingleClassOverlapFinder.CheckForSelfOverlappings();
                }

                InitializeOverlapFinder(TwoClassOverlapFinder);
                TwoClassOverlapFinder.Participant1 = Participant1;
                TwoClassOverlapFinder.Participant2 = Participant2;

                return TwoClassOverlapFinder.CheckForOverlappingsBetweenClasses();
            }

            /// <summary>
            /// Runs before every pair so the sub-finder gets the progress bar of the current pair.
            /// </summary>
            private void InitializeOverlapFinder(SimpleOverlapFinder overlapFinder) {
                overlapFinder.IntersectionConstructor = IntersectionConstructor;
                overlapFinder.ProgressBar = ProgressBar;
                overlapFinder.Rule = Rule;
            }
        }

        /// <summary>
        /// Intersects two different classes. Each exterior ring of each intersection feature
        /// becomes one error naming the feature from each class.
        /// </summary>
        private class OverlapBetweenTwoClassesFinder : SimpleOverlapFinder {
            public ValidationParticipantClass Participant1 { get; set; }

            public ValidationParticipantClass Participant2 { get; set; }

            public List<FogTopologyError> CheckForOverlappingsBetweenClasses() {
                var errors = new List<FogTopologyError>();

                // ResetToDefault clears every setting. The joining policy and output type chosen
                // by the caller are saved first and put back afterwards.
                QuickIntersectionAttributes attributeJoiningPolicy = IntersectionConstructor.AttributeJoiningPolicy;
                QuickIntersectionOutputGeometry outputGeometryType = IntersectionConstructor.OutputGeometryType;
                IntersectionConstructor.ResetToDefault();
                IntersectionConstructor.AttributeJoiningPolicy = attributeJoiningPolicy;
                IntersectionConstructor.OutputGeometryType = outputGeometryType;
                // Participant1 is the container and Participant2 the inner class. The cluster
                // tolerance is taken from the container's spatial reference only.
                IntersectionConstructor.ContainerClass = Participant1.TopologyClass.FeatureClass;
                IntersectionConstructor.InnerClass = Participant2.TopologyClass.FeatureClass;
                IntersectionConstructor.ClusterTolerance = GetClusterTolerance(Participant1.TopologyClass.FeatureClass);

                IFeatureClass intersectionClass;
                try {
                    // Each class is intersected under its own extent filter, which is null when
                    // that class had no usable extent.
                    intersectionClass = IntersectionConstructor.CreateIntersection(Participant1.Filter, Participant2.Filter);
                } catch (COMException) {
                    var errorMessage = string.Format(Common.Properties.Resources.ERROR_FINDING_INTERSECTIONS_BETWEEN_LAYERS_TEMPLATE,
                        Participant1.TopologyClass.FeatureClass.GetFeatureClassName(),
                        Participant2.TopologyClass.FeatureClass.GetFeatureClassName());
                    string repairHint = Common.Properties.Resources.VALIDATE_AND_REPAIR_GEOMTRY_VIA_TOOLBOX;
                    throw new FogTopologyWarningException(errorMessage + Environment.NewLine + repairHint);
                } catch (FogGeoprocessingException e) {
                    string errorMessage = string.Format(Common.Properties.Resources.ERROR_FINDING_INTERSECTIONS_BETWEEN_LAYERS_TEMPLATE,
                        Participant1.TopologyClass.FeatureClass.GetFeatureClassName(),
                        Participant2.TopologyClass.FeatureClass.GetFeatureClassName());
                    string cause = e.Message;
                    throw new FogTopologyWarningException(errorMessage + Environment.NewLine + cause);
                }

                // Supplies the names of the fields in the intersection output that hold each
                // source class's OID.
                var fieldMapping = new QiuckIntersectionFieldMapping(IntersectionConstructor.ContainerClass, IntersectionConstructor.InnerClass);

                // The maximum is the total feature count, but Step runs only for rows where both
                // OIDs are valid, so the bar can stop short of the maximum.
                ProgressBar.Initialize(string.Empty, intersectionClass.FeatureCount(null));

                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(intersectionClass, null, true)) {
                    string containerOidFieldName = fieldMapping.GetContainerClassOidFieldName();
                    int containerOidIndex = intersectionClass.FindField(containerOidFieldName);

                    string innerOidFieldName = fieldMapping.GetInnerClassOidFieldName();
                    int innerOidIndex = intersectionClass.FindField(innerOidFieldName);

                    foreach (IFeature feature in cursor.Features) {
                        // A null OID becomes -1, and such rows are skipped entirely.
                        Int32 ot = FogValuesConverter.ToNullableType<int>(feature.GetRowValue(containerOidIndex)) ?? -1;
                        Int32 oi = FogValuesConverter.ToNullableType<int>(feature.GetRowValue(innerOidIndex)) ?? -1;

                        if (ot >= 0 && oi >= 0) {
                            var shape = feature.ShapeCopy;

                            if (!shape.IsNullOrEmpty()) {
                                // A multipart overlap yields one error per exterior ring. For
                                // example, two polygons overlapping in two separate patches
                                // produce two errors with the same OID pair.
                                var geometryCollection = (IGeometryCollection)((IPolygon4)shape).ExteriorRingBag;
                                for (int i = 0; i < geometryCollection.GeometryCount; i++) {
                                    // Only the exterior ring and the intersection's spatial
                                    // reference are passed, so holes inside the part are not
                                    // carried into the error polygon.
                                    IGeometry polygon = FogTopologyRuleValidator.RingToPolygon(geometryCollection.Geometry[i] as IRing, shape.SpatialReference);
                                    FogTopologyError error = new FogTopologyError { Rule = Rule, Shape = polygon };
                                    error.AddInvolvedOidOfClass(Participant1.TopologyClass, ot);
                                    error.AddInvolvedOidOfClass(Participant2.TopologyClass, oi);

                                    errors.Add(error);
                                }
                            }

                            ProgressBar.Step();
                        }
                    }
                }

                return errors;
            }
        }

        private class SingleClassOverlapFinder : SimpleOverlapFinder {
            public ValidationParticipantClass Participant { get; set; }

            public List<FogTopologyError> CheckForSelfOverlappings() {
                var errors = new List<FogTopologyError>();
                // Requires the exact runtime type QuickIntersectionClassConstructor. Any other
                // implementation, a subclass included, gets an empty list and no self-overlap
                // check.
                if (IntersectionConstructor.GetType() != typeof(QuickIntersectionClassConstructor)) {
                    return errors;
                }

                // No ResetToDefault happens here. The constructor keeps the policy and output type
                // set by the caller, plus whatever settings the previous pair left.
                IntersectionConstructor.ContainerClass = Participant.TopologyClass.FeatureClass;
                IntersectionConstructor.InnerClass = Participant.TopologyClass.FeatureClass;

                IntersectionConstructor.ClusterTolerance = GetClusterTolerance(Participant.TopologyClass.FeatureClass);

                IFeatureClass intersections;
                try {
                    // Finds overlaps among features of the same class, under that class's extent
                    // filter.
                    intersections = IntersectionConstructor.CreateSelfIntersections(Participant.Filter);
                } catch (COMException) {
                    var errorMessage = string.Format(Common.Properties.Resources.ERROR_FINDING_INTERSECTIONS_WITHIN_LAYER_TEMPLATE,
                        Participant.TopologyClass.FeatureClass.GetFeatureClassName());
                    string repairHint = Common.Properties.Resources.VALIDATE_AND_REPAIR_GEOMTRY_VIA_TOOLBOX;
                    throw new FogTopologyWarningException(errorMessage + Environment.NewLine + repairHint);
                } catch (FogGeoprocessingException e) {
                    string errorMessage = string.Format(Common.Properties.Resources.ERROR_FINDING_INTERSECTIONS_WITHIN_LAYER_TEMPLATE,
                        Participant.TopologyClass.FeatureClass.GetFeatureClassName());
                    string cause = e.Message;
                    throw new FogTopologyWarningException(errorMessage + Environment.NewLine + cause);
                }

                var fieldMapping = new QiuckIntersectionFieldMapping(IntersectionConstructor.ContainerClass, IntersectionConstructor.InnerClass);
                ProgressBar.Initialize(string.Empty, intersections.FeatureCount(null));

                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(intersections, null, true)) {
                    // Only the container OID is read. Each output row ties one feature to one
                    // overlap shape.
                    string oidFieldName = fieldMapping.GetContainerClassOidFieldName();
                    int oidIndex = intersections.FindField(oidFieldName);

                    // Groups consecutive rows whose shapes are equal. Rows with equal shapes merge
                    // only if the cursor returns them one after another.
                    var errorAggregator = new TopologyErrorAggregator();
                    foreach (IFeature feature in cursor.Features) {
                        int oid = FogValuesConverter.ToNullableType<int>(feature.GetRowValue(oidIndex)) ?? -1;
                        if (oid >= 0) {
                            IGeometry intersectionShape = feature.ShapeCopy;
                            // An equal shape adds the feature to the current group. A new shape
                            // first emits errors for the finished group.
                            if (!errorAggregator.IsNewIntersection(intersectionShape)) {
                                errorAggregator.AddToExisting(oid);
                            } else {
                                AddAggregatedTopologyErrors(errors, errorAggregator);
                                errorAggregator.StartNew(intersectionShape, oid);
                            }

                            // Steps only for rows with a valid OID.
                            ProgressBar.Step();
                        }
                    }

                    // Emits the last group, which no later shape would trigger.
                    AddAggregatedTopologyErrors(errors, errorAggregator);
                }

                return errors;
            }


            /// <summary>
            /// Emits one error for every unordered pair of OIDs in the group, for each exterior
            /// ring of the simplified shape. A group with 3 OIDs and 2 rings gives 3 pairs × 2 = 6
            /// errors. A group with one OID gives none.
            /// </summary>
            private void AddAggregatedTopologyErrors(List<FogTopologyError> topologyErrorList, TopologyErrorAggregator topologyErrorAgregator) {
                // An empty group or a null or empty shape, such as the state before the first row,
                // emits nothing.
                if (topologyErrorAgregator.Oids.Count > 0 && !topologyErrorAgregator.Shape.IsNullOrEmpty()) {
                    IPolygon4 polygon = (IPolygon4)topologyErrorAgregator.Shape;

                    // Skips polygons with no exterior ring or a perimeter too small to matter.
                    if (polygon.IsEmpty || polygon.ExteriorRingCount == 0 || polygon.Length < double.Epsilon) {
                        return;
                    }

                    // The shape is simplified before its rings are read, so each error polygon
                    // comes from a cleaned exterior ring.
                    var geometryCollection = (IGeometryCollection)(polygon.Simplify(true)).ExteriorRingBag;

                    for (int i = 0; i < geometryCollection.GeometryCount; i++) {
                        IRing ring = (IRing)geometryCollection.Geometry[i];
                        var resultPolygon = FogTopologyRuleValidator.RingToPolygon(ring, topologyErrorAgregator.Shape.SpatialReference);
                        for (int j = 0; j < topologyErrorAgregator.Oids.Count; j++) {
                            for (int k = j + 1; k < topologyErrorAgregator.Oids.Count; k++) {
                                FogTopologyError selfError = new FogTopologyError { Rule = Rule, Shape = resultPolygon };
                                selfError.AddInvolvedOidOfClass(Participant.TopologyClass, topologyErrorAgregator.Oids[j]);
                                selfError.AddInvolvedOidOfClass(Participant.TopologyClass, topologyErrorAgregator.Oids[k]);
                                topologyErrorList.Add(selfError);
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Holds the current shape and the OIDs of every feature seen with it.
            /// </summary>
            private class TopologyErrorAggregator {
                public TopologyErrorAggregator() {
                    Oids = new List<Int32>();
                }

                public IList<int> Oids { get; set; }

                public IGeometry Shape { get; set; }

                public void AddToExisting(int oid) {
                    Oids.Add(oid);
                }

                /// <summary>
                /// Replaces the group with a new shape and its first OID.
                /// </summary>
                public void StartNew(IGeometry geometry, int oid) {
                    Oids.Clear();
                    Shape = geometry;
                    Oids.Add(oid);
                }


                /// <summary>
                /// Returns true when no group exists yet or when the shape differs from the current
                /// one, as judged by IClone.IsEqual.
                /// </summary>
                public bool IsNewIntersection(IGeometry intersectionShape) {
                    if (Shape == null) {
                        return true;
                    }

                    return !((ESRI.ArcGIS.esriSystem.IClone)intersectionShape).IsEqual((ESRI.ArcGIS.esriSystem.IClone)Shape);
                }
            }
        }

        #endregion
    }
}
