/*
 * Checks that id values are unique across all supported elements of the structure taken together.
 * ValidateLayer first calls EstimateReqiredStepCount, which both sums the rows to be scanned and
 * fills the shared element list. It then hands that list and the initialized progress bar to a
 * global duplicates collector. A dialog appears only when duplicates exist, and the result always
 * reports AbleToValidate as true, with the collector's duplication count.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using ArcGisSystem = FOG.Common.ArcGisSystem;

namespace FOG.Project.Validation.Layers
{
    [FogUniqueIdValidatorAttribute(IsGlobal = true)]
    public class FogNotUniqueGlobalIdValidator : FogUniqueIdValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            List<IFogElement> elements = new List<IFogElement>();
            // The element list starts empty and is filled by this call, so this call must run
            // before CollectDuplicates; the returned sum sizes the progress bar.
            int totalSteps = EstimateReqiredStepCount(elements);
            trackCancel.Initialize(FOG.Common.Properties.Resources.MESSAGE_PREPARING, totalSteps);

            IFogModelDuplicatedIds duplicationInfo = CollectDuplicates(elements, trackCancel);
            if (duplicationInfo.IsAnyDuplication)
            {
                ShowNotUniqueIdDialog(duplicationInfo.ToOldCompatibleRepresentation());
            }
            return new LayerValidationResult()
            {
                InvalidItemsCount = duplicationInfo.DuplicationsCount,
                AbleToValidate = true
            };
        }

        private IFogModelDuplicatedIds CollectDuplicates(List<IFogElement> elements, IFogProgressBar trackCancel)
        {
            FogGlobalDuplicatesCollector globalDuplicatesCollector = new FogGlobalDuplicatesCollector();
            return globalDuplicatesCollector.CollectDuplicates(elements, trackCancel);
        }


        /// <summary>
        /// An element is counted only when it is supported and has an id field whose name is
        /// non-empty and differs from the table's object id field. For example, an element with
        /// non-null ids in 120 of its 150 rows adds 120 steps and is appended to the list.
        /// </summary>
        private int EstimateReqiredStepCount(List<IFogElement> elements)
        {
            int totalSupportedItems = 0;
            foreach (IFogElement element in Structure.Elements)
            {
                if (IsUnsupportedElement(element))
                {
                    continue;
                }

                IFogField idField = element.Fields.IDField;
                ITable table = element.ESRITable;
                IQueryFilter supportedItemsFilter;
                if ((idField != null) && !string.IsNullOrEmpty(idField.ESRIName) && (idField.ESRIName != element.ESRITable.OIDFieldName))
                {
                    elements.Add(element);

                    List<string> columns = new List<string>() { table.OIDFieldName, idField.ESRIName };
                    supportedItemsFilter = GdbUtils.CreateQueryFilter(
                        FOGCursor.MakeFieldsList(columns.ToArray()),
                        ArcGisSystem.FogQueryConstructor.FieldIsNotNull(idField.ESRIName));
                    totalSupportedItems += GdbUtils.GetRowCount(table, supportedItemsFilter);
                    // The filter is released as soon as its count is taken, once for each element
                    // that qualifies.
                    CommonUtils.ReleaseComObject(supportedItemsFilter);
                }
            }
            return totalSupportedItems;
        }
    }
}
