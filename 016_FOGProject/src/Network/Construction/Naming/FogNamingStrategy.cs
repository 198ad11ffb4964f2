/*
 * Produces ids that clash with none already in use. InitializeWithExistingIds must run first,
 * because it creates the set of used ids, resets the counter and loads every non-null id of the
 * given elements. New ids are the base plus an underscore and a counter value. Each id handed out
 * or appended later is added to the set, so later requests skip it too.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.ArcGisSystem;

namespace FOG.Project.Network.Construction.Naming
{
    public class FogNamingStrategy : IFogNamingStrategy
    {
        protected HashSet<string> ExistingIds { get; private set; }
        private int m_counter;

        public void InitializeWithExistingIds(params IFogElement[] elements)
        {
            ResetGenerator();
            ExistingIds = new HashSet<string>();
            foreach (IFogElement element in elements)
            {
                AppendIdsFromElement(element);
            }
        }
        private void  AppendIdsFromElement(IFogElement element)
        {
            IFogField idField = element.Fields.IDField;
            // Reads only the id field, and the where clause leaves out rows with a null id.
            var queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(element, true, false, idField.InternalName),String.Empty);
            queryFilter.WhereClause = FogQueryConstructor.FieldIsNotNull(idField.ESRIName);
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, queryFilter, true))
            {
                foreach (ESRI.ArcGIS.Geodatabase.IRow row in cursor.Rows)
                {
                    // Values are turned into strings with Convert.ToString, so non-string ids are
                    // matched by their text form.
                    var id = System.Convert.ToString(GdbUtils.GetRowValue(row, idField.ESRIIndex));
                    AddNewId(id);
                }
            }
            CommonUtils.ReleaseComObject(queryFilter);
        }

        protected void AddNewId(string id)
        {
            if (!ExistingIds.Contains(id))
            {
                ExistingIds.Add(id);
            }
        }
        public void AppendNewlyCreatedId(string id)
        {
            AddNewId(id);
        }
        public void ResetGenerator()
        {
            m_counter = 0;
        }

        public virtual string GetNextUniqueId(string originalId)
        {
            return GetNextUniqueIdNotEqualToBase(originalId);
        }
        /// <summary>
        /// The counter is not reset here, so it keeps rising across calls. Example: with the
        /// counter at 0, base "MH" and "MH_1" already used, it tries "MH_1", then returns "MH_2"
        /// and records it. A following call with base "X" starts at "X_3". A base already ending in
        /// "_" gets no second underscore.
        /// </summary>
        public virtual string GetNextUniqueIdNotEqualToBase(string idBase)
        {
            string preffix = idBase;
            if (!preffix.EndsWith("_"))
            {
                preffix += "_";
            }
            string idCandidate;
            do
            {
                idCandidate = GetNextIdSuggestion(preffix);
            } while (ExistingIds.Contains(idCandidate));
            AddNewId(idCandidate);
            return idCandidate;
        }
        private string GetNextIdSuggestion(string newIdBase)
        {
            return String.Format("{0}{1}", newIdBase, ++m_counter);
        }
    }
}
