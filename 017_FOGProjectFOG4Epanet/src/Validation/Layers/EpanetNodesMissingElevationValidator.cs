/*
 * Marks EPANET nodes whose elevation is missing. It filters the given layer to nodes whose
 * elevation is null or whose elevation status is null or NotSpecified, and draws them as square
 * markers on the nodes feature class. It then reports how many features match that same filter.
 * The progress bar is set up for a single step and advanced once, after the layer is configured.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.Validation;
using FOG.Project.Validation.Layers;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Validation.Layers
{
    class EpanetNodesMissingElevationValidator : FogErrorLayerValidator
    {
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer,
            IFogProgressBar progressBar)
        {
            progressBar.Initialize(Resources.PROCESSING, 1);
            var nodes = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var elevationFieldName = nodes.Fields.FindESRIName(EpanetStructureConstants.Manholes.ELEVATION);
            var elevationStatusFieldName = nodes.Fields.FindESRIName(EpanetStructureConstants.Manholes.ELEVATION_STATUS);
            // With ESRI field names A and B this yields "A IS NULL OR B IS NULL OR B=n", where the
            // :d format writes the integer value of NotSpecified rather than its name.
            var whereClause =
                string.Format(
                    "{0} IS NULL OR {1} IS NULL OR {1}={2:d}",
                    elevationFieldName, elevationStatusFieldName, fogMeasurementTypes.NotSpecified);
            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = whereClause;
            featureLayer.Renderer = new SimpleRendererClass();
            ((ISimpleRenderer)featureLayer.Renderer).Symbol = GraphicalUtils.CreateSimpleMarkerSymbol(
            esriSimpleMarkerStyle.esriSMSSquare, 10, GraphicalUtils.GetRGBColor(191, 103, 40), 0, 1);
            // The layer is bound to the nodes feature class after the filter and renderer are set.
            featureLayer.FeatureClass = nodes.ESRIFeatureClass;
            progressBar.Step();
            // The count reuses the same where clause, so InvalidItemsCount matches the number of
            // features the layer shows.
            return new LayerValidationResult
                       {
                           InvalidItemsCount =
                               GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                                                        GdbUtils.CreateQueryFilter(string.Empty, whereClause)),
                           AbleToValidate = true
                       };
        }

    }
}
