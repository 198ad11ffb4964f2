/*
 * Marks invalid pipes on a map layer and counts them. It picks pipes whose structure type is 1 and
 * whose length or diameter is null or zero, draws them with one thick orange line and reports how
 * many there are.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Validation;
using System;

namespace FOG.Project.DorneTia
{
    public sealed class HEValidatorPipesWithNoDimention : FogSingleGroupValidator
    {
        public HEValidatorPipesWithNoDimention(ICalveNia project) : base(project) { }

        /// <summary>
        /// The progress bar is given one unit of work and advanced once, after the count. The
        /// layer's filter, renderer and feature class are all replaced, so any earlier setup of the
        /// passed layer is lost.
        /// </summary>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(Resources.PROCESSING, 1);
            var pipeElement = this.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var fieldLength = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.LENGTH);
            var fieldWidth = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.DIAMETER);
            var fieldStructType = pipeElement.Fields.FindESRIName(HeStructureConstants.Pipes.STRUCTURE_TYPE);

            //where StructureType is not null and StructureType is 1
            //and (Length is null or 0
            //or Diameter is null or 0)    
            var definitionExpression = string.Format("({0} IS NOT NULL) AND ({0}={3}) AND (({1} IS NULL) OR ({1}=0) OR ({2} IS NULL) OR ({2}=0))",
                fieldStructType, fieldLength, fieldWidth, (Int16)1);
            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionExpression;

            featureLayer.Renderer = new SimpleRendererClass();
            var line = GraphicalUtils.CreateCartographicLineSymbol(GraphicalUtils.CreateLineTemplateForSimpleStyle(esriSimpleLineStyle.esriSLSSolid), 5,
                GraphicalUtils.CreateColor(255, 170, 00), false);
            line.Join = esriLineJoinStyle.esriLJSRound;
            ((ISimpleRenderer)featureLayer.Renderer).Symbol = (ISymbol)line;
            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;
            // The count uses the same where clause as the layer's definition expression, so the
            // number reported matches the features the layer shows.
            var count = GdbUtils.GetFeatureCount(featureLayer.FeatureClass, GdbUtils.CreateQueryFilter(string.Empty, definitionExpression));
            trackCancel.Step();

            // AbleToValidate is set to true on every path that returns.
            return new LayerValidationResult
            {
                AbleToValidate = true,
                InvalidItemsCount = count
            };
        }
    }
}
