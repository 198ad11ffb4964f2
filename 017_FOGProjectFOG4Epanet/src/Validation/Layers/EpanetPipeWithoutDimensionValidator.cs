/*
 * Builds an error layer of pipes whose length or inner diameter is null or zero. It assembles a
 * where clause from the pipe element's mapped field names and applies it as the layer's definition
 * expression. It draws the matches with a thick solid line and counts them with that same clause.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Project.Validation.Layers;

namespace FOG.Project.FOG4Epanet.Validation.Layers
{
    internal class EpanetPipeWithoutDimensionValidator : FogErrorLayerValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, 
            IFogProgressBar progressBar)
        {
            progressBar.Initialize(Resources.PROCESSING, 1);
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string length = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.LENGTH);
            string innerDiameter = pipeElement.Fields.FindESRIName(EpanetStructureConstants.Pipes.INNER_DIAMETER);
            // With fields mapped to LEN and DIAM, this gives "(LEN IS NULL) OR (LEN=0) OR (DIAM IS
            // NULL) OR (DIAM=0)", so a pipe missing either dimension matches.
            string definitionExpression =
                string.Format("({0} IS NULL) OR ({0}=0) OR ({1} IS NULL) OR ({1}=0)", length, innerDiameter);

            if (!string.IsNullOrEmpty(Structure.Network.ModelPipeStructureTypeFieldName))
            {
                string pipeTypeField = 
                    pipeElement.Fields.FindESRIName(Structure.Network.ModelPipeStructureTypeFieldName);
                // The clause is narrowed to rows whose type field holds 1, the value
                // EpanetPipeStructureType gives Pipe, so pumps and valves are not flagged. The
                // earlier clause is kept in parentheses, which stops its ORs from escaping the
                // AND.
                definitionExpression =
                    string.Format("({0} IS NOT NULL AND {1}=1) AND ({2})", pipeTypeField, pipeTypeField, 
                    definitionExpression);
            }

            featureLayer.DefinitionExpression = definitionExpression;
            ISimpleRenderer render = new SimpleRendererClass
                {
                    Symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3,
                                                                   
                        GraphicalUtils.CreateColor(82, 63, 191))
                };
            featureLayer.Renderer = render;
            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;
            progressBar.Step();
            // The count reuses the layer's expression, so it matches what the layer shows.
            return new LayerValidationResult
                {
                    AbleToValidate = true,
                    InvalidItemsCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                                                                 GdbUtils.CreateQueryFilter("", definitionExpression))
                };
        }
    }
}
