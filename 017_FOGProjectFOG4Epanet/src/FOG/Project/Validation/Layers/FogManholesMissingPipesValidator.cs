/*
 * Builds an error layer of the manholes no pipe refers to and counts them. All pipes are read once
 * to gather their non-empty from and to manhole IDs in a set. The manhole layer then gets a
 * definition expression keeping manholes whose ID is null or outside that set, a red circle
 * symbol, and the manhole feature class. The invalid count uses the same expression, so it matches
 * what the layer shows. Progress is split into the pipe scan and one final step.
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
    /// <summary>
    /// Shows manholes that no pipe starts or ends at (their identifier is blank or is no pipe's from
    /// or to manhole).
    /// </summary>
    public class FogManholesMissingPipesValidator : FogErrorLayerValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer,
                                                             IFogProgressBar trackCancel)
        {
            // Two equal shares: the pipe scan and the layer setup.
            trackCancel.PrepareSimpleTaskSharing(2);
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // One step per pipe feature.
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, pipeElement.FeatureCount);

            // collects the identifiers of the manholes the pipes connect
            HashSet<string> connectedManholeIdentifiers = new HashSet<string>();
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(pipeElement, null, true))
            {
                while (cursor.GetNext())
                {
                    // Both ends of a pipe are collected; the set keeps each ID once.
                    foreach (string endField in new[] { StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID })
                    {
                        string manholeIdValue = pipeElement.GetRowValue<string>(cursor.CurrentRow, endField);
                        if (!string.IsNullOrEmpty(manholeIdValue))
                        {
                            connectedManholeIdentifiers.Add(manholeIdValue);
                        }
                    }
                    trackCancel.Step();
                }
            }
            // The second share has a single step, taken after the layer is set up.
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);

            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            string manholeIdField = manholeElement.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID);
            // When no pipe names a manhole, the expression is empty and every manhole is shown.
            // Otherwise IS NULL is needed because in SQL NOT IN is never true for a null value.
            string definitionQuery = connectedManholeIdentifiers.Count == 0
                ? string.Empty
                : string.Format("({0} IS NULL) OR ({0} NOT IN ({1}))", manholeIdField,
                    ArcGisSystem.FogQueryConstructor.CreateCommaSeparatedList(connectedManholeIdentifiers, true));

            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionQuery;
            // A new simple renderer is assigned first, then cast back to set its symbol: an
            // 8-point red circle.
            featureLayer.Renderer = new SimpleRendererClass();
            (featureLayer.Renderer as ISimpleRenderer).Symbol =
                GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 8, GraphicalUtils.CreateColor(191, 40, 55), null, 0);
            featureLayer.FeatureClass = manholeElement.ESRIFeatureClass;

            trackCancel.Step();

            // Counts the manholes matching the same expression the layer uses.
            return new LayerValidationResult()
            {
                InvalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                                      GdbUtils.CreateQueryFilter(string.Empty, definitionQuery)),
                AbleToValidate = true
            };
        }
    }
}
