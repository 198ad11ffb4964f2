/*
 * Finds id values repeated within each supported element, using a duplicates collector supplied by
 * the structure's naming politics. As in the global check, the step estimate also fills the list
 * of elements to scan, so it must run before collection. The dialog is shown only when the
 * collector reports a duplication, and the result always reports AbleToValidate as true.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
    [FogUniqueIdValidatorAttribute(IsGlobal = false)]
    public class FogNotUniqueLocalIdValidator : FogUniqueIdValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            List<IFogElement> elements = new List<IFogElement>();
            int totalSteps = EstimateAmountOfStepsToPerform(elements);
            trackCancel.Initialize(FOG.Common.Properties.Resources.MESSAGE_PREPARING, totalSteps);

            IFogModelDuplicatedIds duplicatesInfo = CollectDuplicates(elements, trackCancel);

            if (duplicatesInfo.IsAnyDuplication)
            {
                ShowNotUniqueIdDialog(duplicatesInfo.ToOldCompatibleRepresentation());
            }
            return new LayerValidationResult()
            {
                InvalidItemsCount = duplicatesInfo.DuplicationsCount,
                AbleToValidate = true
            };
        }

        private int EstimateAmountOfStepsToPerform(List<IFogElement> elements)
        {
            // The character-length function name is taken from the pipes element's workspace and
            // reused in the filter for every element's table.
            string funcName = (Structure[StructureConstants.Pipes.ELEMENT_NAME].Workspace as ISQLSyntax).GetFunctionName(
                esriSQLFunctionName.esriSQL_CHARLENGTH);
            int totalSteps = 0;

            foreach (IFogElement element in Structure.Elements)
            {
                if (IsUnsupportedElement(element))
                {
                    continue;
                }

                ITable table = element.ESRITable;
                IFogField idField = element.Fields.IDField;
                if ((idField != null) && !string.IsNullOrEmpty(idField.ESRIName) && (idField.ESRIName != element.ESRITable.OIDFieldName))
                {
                    elements.Add(element);

                    IQueryFilter filteredItemsFilter = GdbUtils.CreateQueryFilter(
                         FOGCursor.MakeFieldsList(new[] { table.OIDFieldName, idField.ESRIName }),
                         string.Format("({0} IS NOT NULL) AND ({1}({0})>0)", idField.ESRIName, funcName));
                    totalSteps += GdbUtils.GetRowCount(table, filteredItemsFilter);
                    CommonUtils.ReleaseComObject(filteredItemsFilter);
                }
            }
            return totalSteps;
        }

        /// <summary>
        /// The list filled during step estimation is passed through unchanged, together with the
        /// progress bar sized by that estimate.
        /// </summary>
        private IFogModelDuplicatedIds CollectDuplicates(IEnumerable<IFogElement> elements, IFogProgressBar trackCancel)
        {
            return Structure.NamingPolitics.CreateLocalDuplicatesCollector().CollectDuplicates(elements, trackCancel);
        }
    }
}
