/*
 * Base class for checks that validate manual runoff source assignments against the assign target's
 * feature class. Check creates a new error repository, hands the assignments to the derived
 * DoCheck, and flattens the collected errors into one list. Derived classes can gather ids with
 * the Collect helpers. CheckForAllCustomErrorsAndListProcessedItems then loads the matching
 * features by IdField, runs the CustomCheckForErrors hook on each one, and reports which ids were
 * found. AssignTarget and IdField must be set before Check runs.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using IFeature = ESRI.ArcGIS.Geodatabase.IFeature;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public abstract class FogAssignErrorChecker
    {
        public IFogManualAssignmentClass AssignTarget { get; set; }
        
        protected IFogElement TargetElement
        {
            get { return AssignTarget.Element; }
        }
        
        public IFogField IdField { get; set; }
        protected ErrorsRepository FoundErrors { get; private set; }

        public IEnumerable<IAreaAssignmentError> Check(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            // For null or empty input, Check returns a new empty list and leaves FoundErrors as it
            // was.
            if (assignments == null || !assignments.Any())
                return new List<IAreaAssignmentError>();
                
            // A new repository on each call keeps errors from earlier runs out of this result.
            FoundErrors = new ErrorsRepository();
                                                     
            DoCheck(assignments);
            
            return FoundErrors.ToList();
        }
        
        /// <summary>
        /// Implement this in derived classes
        /// </summary>
        protected abstract void DoCheck(IEnumerable<IFogRunoffSourceAssignment> assignments);
        
        /// <summary>
        /// Returns the ids of features that exist in the target class, so the caller can compare
        /// them with targetIds to find ids that have no feature.
        /// </summary>
        protected HashSet<string> CheckForAllCustomErrorsAndListProcessedItems(IEnumerable<string> targetIds, IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            var allCheckedIds = new HashSet<string>();
            
            // With no ids, no query is built and the result is an empty set.
            if (!targetIds.Any())
                return allCheckedIds;

            var query = FogQueryConstructor.IdFieldInList(IdField.ESRIName, targetIds);
            var filter = GdbUtils.CreateQueryFilter(string.Empty, query);
            
            using (var cursor = FOGCursor.MakeSearchCursor(TargetElement.ESRIFeatureClass, filter, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    // Reads the id through the ESRI field index of IdField and casts the value to
                    // string.
                    var featureId = (string)GdbUtils.GetRowValue(feature, IdField.ESRIIndex);
                    allCheckedIds.Add(featureId);
                    
                    // custom check
                    var customErrors = CustomCheckForErrors(feature, assignments);
                    
                    // A hook result that is null or empty adds nothing.
                    if (customErrors != null && customErrors.Count > 0)
                        FoundErrors.AddRange(customErrors);
                }
            }

            // Released only after the using block has disposed the cursor that used the filter.
            CommonUtils.ReleaseComObject(filter);
            
            return allCheckedIds;
        }

        protected IEnumerable<string> CollectAssignTargetIdsInvolvedIntoConnections(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            // Ids of the target features tied to the assignments the target selects, with
            // duplicates removed.
            return AssignTarget.ChooseAssociatedAssignments(assignments).Select(assignment => AssignTarget.GetIdFrom(assignment)).Distinct();
        }

        protected IEnumerable<string> CollectRunoffSourceIdsInvolvedIntoConnections(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            // Assignments with a null or empty SourceId are skipped.
            return assignments.Cast<IFogRunoffSourceAssignment>().Where(row => !string.IsNullOrEmpty(row.SourceId)).Select(row => row.SourceId).Distinct();
        }
        
        protected IEnumerable<string> CollectConnectionPointIdsInvolvedIntoConnections(IFogRunoffSourceAssignmentCollection assignments)
        {
            // Same as above but for InletId, and it takes the collection type.
            return assignments.Cast<IFogRunoffSourceAssignment>().Where(row => !string.IsNullOrEmpty(row.InletId)).Select(row => row.InletId).Distinct();
        }

        /// <summary>
        /// Default hook: null means the feature has no custom errors.
        /// </summary>
        protected virtual IList<IAreaAssignmentError> CustomCheckForErrors(IFeature feature, IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            return null;
        }
        
        /// <summary>
        /// Groups errors into lists keyed by FeatureId.
        /// </summary>
        protected class ErrorsRepository
        {
            public void Add(IAreaAssignmentError error)
            {
                var errorList = CheckAndCreateEntryIfNeed(m_errorsByAreaId, error.FeatureId);           
                
                errorList.Add(error);          
            }
            
            public void AddRange(IEnumerable<IAreaAssignmentError> errors)
            {
               // The whole batch goes into the list for the first error's FeatureId. For example,
               // errors for A and B both end up under A. An empty batch adds nothing.
               var firstError = errors.FirstOrDefault();
                
                if (firstError == null)
                    return;
                
                var errorList = CheckAndCreateEntryIfNeed(m_errorsByAreaId, firstError.FeatureId);
                
                errorList.AddRange(errors);
            }
            
            /// <summary>
            /// Returns the existing value for the key, or stores and returns a new one.
            /// </summary>
            private static TValue CheckAndCreateEntryIfNeed<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
                where TValue : new()
            {
                TValue errorList;
                if (!dictionary.TryGetValue(key, out errorList))
                    dictionary[key] = errorList = new TValue();

                return errorList;
            }
            
            public IList<IAreaAssignmentError> ToList()
            {   
                // Flattens the groups in dictionary order and drops null lists and null errors.
                return m_errorsByAreaId.Values.
                                        Where(errorList => errorList != null).
                                        SelectMany(errorList => errorList).
                                        Where(error => error != null).
                                        ToList();
            }
            
            readonly Dictionary<string, List<IAreaAssignmentError>> m_errorsByAreaId = new Dictionary<string, List<IAreaAssignmentError>>();
        }
    }
}
