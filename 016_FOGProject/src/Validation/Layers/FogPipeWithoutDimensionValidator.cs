/*
 * Shows pipes missing a length or a diameter by setting a definition expression on the pipes layer
 * and drawing it as a solid line. The number of matching pipes is returned as the invalid count,
 * and the progress bar has a single step.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
    public class FogPipeWithoutDimensionValidator : FogErrorLayerValidator
    {

        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer,
                                                               IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string lengthField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.LENGTH);
            string diameterField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.DIAMETER);

            // Zero counts as missing, just like NULL; for example, a pipe with length 25 and
            // diameter 0 is flagged.
            string definitionQuery = string.Format("({0} IS NULL) OR ({0}=0) OR ({1} IS NULL) OR ({1}=0)", lengthField, diameterField);
           string structureTypeFieldName;
          // When the network names a structure type field, only pipes where that field is non-null
          // and equal to 1 are checked; with no such name, every pipe is checked.
          if (!string.IsNullOrEmpty(Structure.Network.ModelPipeStructureTypeFieldName))
            {
                structureTypeFieldName = pipeElement.Fields.FindESRIName(Structure.Network.ModelPipeStructureTypeFieldName);
                definitionQuery = string.Format("({0} IS NOT NULL AND {1}=1) AND ({2})", structureTypeFieldName, structureTypeFieldName, definitionQuery);
            }

            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionQuery;

            ISimpleRenderer simpleRenderer = new SimpleRendererClass()
            {
                Symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3, GraphicalUtils.CreateColor(82, 63, 191))
            };

            featureLayer.Renderer = (IFeatureRenderer)simpleRenderer;
            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;

            trackCancel.Step();

            // The count reuses the definition expression, so it matches the pipes the layer shows.
            return new LayerValidationResult()
            {
                InvalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                                      GdbUtils.CreateQueryFilter(string.Empty, definitionQuery)),
                AbleToValidate = true
            };
        }
    }
}
