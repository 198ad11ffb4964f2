/*
 * Shows pipes whose start level lies below their end level by putting a definition expression on
 * the pipes layer, and returns the number of such pipes.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
    public class FogPipesWithRisingFlowValidation : FogErrorLayerValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer,
                                                               IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            string fromLvlField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_LEVEL);
            string toLvlField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_LEVEL);

            // Rows where either level is NULL fail the SQL comparison, so they are neither shown
            // nor counted. A pipe running from 12.4 to 12.9 is flagged; one from 12.9 to 12.4 is
            // not. Unlike the other pipe checks, no structure type restriction is applied.
            string definitionQuery = string.Format("({0}<{1})", fromLvlField, toLvlField);

            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionQuery;
            featureLayer.Renderer = new SimpleRendererClass();
            (featureLayer.Renderer as ISimpleRenderer).Symbol =
                GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3, GraphicalUtils.CreateColor(66, 166, 189));
            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;

            trackCancel.Step();

            // The count uses the same expression, so the result matches the drawn pipes.
            return new LayerValidationResult()
            {
                InvalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                                                                 GdbUtils.CreateQueryFilter(string.Empty, definitionQuery)),
                AbleToValidate = true
            };
        }
    }
}
