/*
 * Marks pipes whose start or end manhole id matches no existing manhole. The manholes are read
 * first to collect their non-empty ids, which are then embedded as a list in a definition
 * expression on the pipes layer. The number of pipes matching that expression is returned as the
 * invalid item count. The progress bar is split into two tasks: one steps per manhole row, and one
 * covers the layer setup.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using ArcGisSystem = FOG.Common.ArcGisSystem;

namespace FOG.Project.Validation.Layers
{
    public class FogPipeMissingManholesValidator : FogErrorLayerValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer,
                                                               IFogProgressBar trackCancel)
        {
            // Two shares: the first is sized to the manhole count, the second to a single step.
            trackCancel.PrepareSimpleTaskSharing(2);
            IFogElement manHoleElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, manHoleElement.FeatureCount);

            // collects Manhole identifiers :
            HashSet<string> manholeIdentifiers = new HashSet<string>();
            // The set drops repeated ids, so each distinct manhole id appears once in the IN list;
            // null and empty ids are never added.
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manHoleElement, null, true))
            {
                while (cursor.GetNext())
                {
                    string manholeIdValue = manHoleElement.GetRowValue<string>(cursor.CurrentRow,
                                                                                StructureConstants.Manholes.MANHOLE_ID);
                    if (!string.IsNullOrEmpty(manholeIdValue))
                    {
                        manholeIdentifiers.Add(manholeIdValue);
                    }
                    trackCancel.Step();
                }
            }
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);
            string encodedManHolesString = ArcGisSystem.FogQueryConstructor.CreateCommaSeparatedList(manholeIdentifiers, true);

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string fromManholeIdField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID);
            string toManholeIdField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID);

            string trimFuncName = (pipeElement.Workspace as ISQLSyntax).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
            // A pipe is flagged when either end id is null, is empty or only spaces after
            // trimming, or is not in the manhole list. For example, a from id of two spaces trims
            // to an empty string of length 0 and is flagged. The length function name comes from
            // the pipe workspace.
            string definitionQuery =
                    string.Format(
                        "({0} IS NULL) OR ({1}(TRIM(BOTH ' ' FROM {0}))=0) OR ({0} NOT IN ({3})) OR ({2} IS NULL) OR ({1}(TRIM(BOTH ' ' FROM {2}))=0 OR ({2} NOT IN ({3})))",
                        fromManholeIdField, trimFuncName, toManholeIdField, encodedManHolesString);
            // With no manhole identifier at all, every pipe is shown.
            if (manholeIdentifiers.Count == 0)
            {
                definitionQuery = string.Empty;
            }

            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionQuery;
            featureLayer.Renderer = new SimpleRendererClass();
            (featureLayer.Renderer as ISimpleRenderer).Symbol =
                GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3, GraphicalUtils.CreateColor(191, 40, 55));
            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;

            trackCancel.Step();

            // The count uses the same expression as the layer, so it equals the number of pipes
            // drawn.
            return new LayerValidationResult()
            {
                InvalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                                      GdbUtils.CreateQueryFilter(string.Empty, definitionQuery)),
                AbleToValidate = true
            };
        }
    }
}
