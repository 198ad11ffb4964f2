/*
 * Shows pipes lacking level data by filtering the pipes layer with a definition expression, and
 * returns the number of matching pipes. The status and level fields of both ends are looked up
 * through the pipe element's field map.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
    public class FogPipeWithoutLevelsValidator : FogErrorLayerValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer,
                                                               IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            
            string fromStatusField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_STATUS);
            string toStatusField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_STATUS);
            string fromLvlField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_LEVEL);
            string toLvlField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_LEVEL);

            // A pipe is flagged if either status is NULL or equals 3, or if either level is NULL;
            // the short 3 is written into the expression as plain 3. For example, a pipe with from
            // status 1, to status 3 and both levels set is still flagged.
            string definitionQuery =
                string.Format(
                    "({0} IS NULL) OR ({0}={1}) OR ({2} IS NULL) OR ({2}={1}) OR ({3} IS NULL) OR ({4} IS NULL)",
                    fromStatusField, ((short)3), toStatusField, fromLvlField, toLvlField);

            // Same structure type restriction as the dimension check: the field must be non-null
            // and equal to 1 for a pipe to be tested.
            if (!string.IsNullOrEmpty(Structure.Network.ModelPipeStructureTypeFieldName))
            {
                string structureTypeFieldName = pipeElement.Fields.FindESRIName(Structure.Network.ModelPipeStructureTypeFieldName);
                definitionQuery = string.Format("({0} IS NOT NULL AND {1}=1) AND ({2})", structureTypeFieldName, structureTypeFieldName, definitionQuery);
            }

            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionQuery;
            featureLayer.Renderer = new SimpleRendererClass();
            (featureLayer.Renderer as ISimpleRenderer).Symbol =
                GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3, GraphicalUtils.CreateColor(184, 175, 55));
            
            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;

            trackCancel.Step();

            // The counted set is the same as the one shown, because the same expression is used.
            return new LayerValidationResult()
            {
                InvalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass, GdbUtils.CreateQueryFilter("", definitionQuery)),
                AbleToValidate = true
            };
        }
    }
}
