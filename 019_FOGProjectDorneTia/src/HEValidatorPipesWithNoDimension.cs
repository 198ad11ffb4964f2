/*
 * Filters the given layer to pipes of the plain pipe structure type whose length or diameter is
 * null or zero, draws them as orange lines and returns how many there are. Only the layer's
 * definition expression, renderer and feature class are changed; the pipe data is read through the
 * project's pipe feature class.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using FOG.Project.Validation;
using ESRI.ArcGIS.Display;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provide layer validation for pipes with no diameter or length.
    /// </summary>
    public sealed class HEValidatorPipesWithNoDimension : FogSingleGroupValidator
    {
        public HEValidatorPipesWithNoDimension(ICalveNia project)
            : base(project)
        {
        }

        /// <summary>
        /// If pipe diameter or length is equal to zero just call LayerValidationResult and show "Pipe without dimensions" layer with special color.
        /// </summary>
        /// <param name="featureLayer"></param>
        /// <param name="trackCancel"></param>
        /// <returns></returns>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);

            IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            string length = pipes.Fields.FindESRIName(StructureConstants.Pipes.LENGTH);
            string diameter = pipes.Fields.FindESRIName(StructureConstants.Pipes.DIAMETER);
            string structureType = pipes.Fields.FindESRIName(HeStructureConstants.Pipes.STRUCTURE_TYPE);
            // Placeholders: {0} structure type, {1} length, {2} diameter, {3}
            // HePipeStructureType.Pipe as a short. Rows with a null or different structure type
            // never match. Example: a Pipe row with length 0 and diameter 300 matches; the same
            // row with length 12 does not.
            string where = string.Format("({0} IS NOT NULL) AND ({0}={3}) AND (({1} IS NULL) OR ({1}=0) OR ({2} IS NULL) OR ({2}=0))", structureType, length, diameter, (short)HePipeStructureType.Pipe);
            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = where;

            featureLayer.Renderer = new SimpleRendererClass();
            var symbol = GraphicalUtils.CreateCartographicLineSymbol(
                GraphicalUtils.CreateLineTemplateForSimpleStyle(esriSimpleLineStyle.esriSLSSolid),
                5, (IColor)GraphicalUtils.CreateColor(255, 170, 0), false);
            symbol.Join = esriLineJoinStyle.esriLJSRound;
            ((ISimpleRenderer) featureLayer.Renderer).Symbol = (ISymbol)symbol;

            featureLayer.FeatureClass = pipes.ESRIFeatureClass;

            // Counts with the same clause, so the number matches the features the layer shows.
            int invalidCountItems = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                GdbUtils.CreateQueryFilter(string.Empty, where));

            // One step for the total of 1 passed to Initialize.
            trackCancel.Step();

            return new LayerValidationResult { AbleToValidate = true, InvalidItemsCount = invalidCountItems };
        }
    }
}
