/*
 * Adds two steps to the base dataset rows updater. It forwards inlet-id resets to the catchment's
 * resetter. Just before the editor stops an operation, it clears pump CONTROL_MANHOLE_ID values
 * that point to manholes deleted in that operation. Deleted manhole ids come from
 * ChangesRegistrator, and the matching pump rows are found with an id-in-list where clause and
 * rewritten through an update cursor.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Objects.Synchronization.Dataset;
using FOG.Project.Objects.Synchronization;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Assign;

namespace FOG.Project.DorneTia.Objects.Synchronization
{
    public abstract class HeCoreDatasetRowsUpdater : FogDatasetRowsUpdater
    {
        #region Properties
        protected IHeIncompatibleInletIdResetter IncompatibleInletIdResetter
        {
            // Casts Structure.Catchment to HeCoreCatchmentEngine on every access, so any other
            // catchment type throws InvalidCastException.
            get { return ((HeCoreCatchmentEngine)Structure.Catchment).IncompatibleInletIdResetter; }
        }
        #endregion

        #region Methods

        public abstract HePipeStructureType GetStructureTypeForElement(IFogElement element);

        public void ResetInletIdsForAreas(IEnumerable<string> inletIds)
        {
            IncompatibleInletIdResetter.ResetInletIdsForAreas(inletIds);
        }

        protected override void DoBeforeEditorStopOperation()
        {
            // The base work runs first; pump references are cleared afterwards, still before the
            // operation stops.
            base.DoBeforeEditorStopOperation();

            RemoveControlManholeReferenceForDeletedManholes();
        }

        private void RemoveControlManholeReferenceForDeletedManholes()
        {
            IFogRowNameCollection names = ChangesRegistrator.DeletedNames;
            IFogElementRowNames manholeRowNames = names.GetAllFromGroup(Structure[StructureConstants.Manholes.ELEMENT_NAME]);

            // no need for anything
            if (manholeRowNames == null || !manholeRowNames.Any())
            {
                return;
            }

            // ToList builds the id list once, because it is enumerated again by Any and by the
            // where-clause builder.
            IEnumerable<string> manholeIds = manholeRowNames.Select(manholeName => manholeName.ID).ToList();

            // no need for further processing
            if (!manholeIds.Any())
            {
                return;
            }

            IFogElement pumpElement = Structure[StructureConstants.Pumps.ELEMENT_NAME];

            string whereClause = FogQueryConstructor.IdFieldInList(pumpElement, HeStructureConstants.Pumps.CONTROL_MANHOLE_ID,
                                                                   manholeIds);

            // The field list names CONTROL_MANHOLE_ID, the only field this cursor updates.
            string fieldList = FOGCursor.MakeFieldsList(pumpElement, true, false, HeStructureConstants.Pumps.CONTROL_MANHOLE_ID);

            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(fieldList, whereClause);
            using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(pumpElement.ESRIFeatureClass, queryFilter))
            {
                foreach (IRow row in updateCursor.Rows)
                {
                    // Each matching pump row gets a null control manhole id and is written back
                    // with UpdateCurrent before the cursor moves on.
                    pumpElement.SetRowValue(row, HeStructureConstants.Pumps.CONTROL_MANHOLE_ID, null);
                    updateCursor.UpdateCurrent();
                }
            }

        }
        #endregion
    }
}
