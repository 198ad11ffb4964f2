/*
 * Flags manholes that lack top or bottom level data, both while a single manhole is edited and as
 * a map layer of all such manholes. For each of the four top and bottom level and status fields,
 * the constructor lists the other three as dependencies, so the collected dictionary holds all
 * four whichever one is edited. ValidateObject judges only the field being edited and returns a
 * warning or null. ValidateLayer filters the given layer to the manhole feature class with a where
 * clause, draws the matches as red squares and returns their count.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provide check for manholes absence of levels
    /// </summary>
    public sealed class HEValidatorManholeWithoutTopBottomLevels : FogSingleGroupValidator
    {
        public HEValidatorManholeWithoutTopBottomLevels(ICalveNia project) : base(project)
        {
            AddDependencyForValidation(
                StructureConstants.Manholes.TOP_LEVEL,
                StructureConstants.Manholes.TOP_STATUS,
                StructureConstants.Manholes.BOTTOM_LEVEL,
                StructureConstants.Manholes.BOTTOM_STATUS);

            AddDependencyForValidation(
                StructureConstants.Manholes.TOP_STATUS,
                StructureConstants.Manholes.TOP_LEVEL,
                StructureConstants.Manholes.BOTTOM_LEVEL,
                StructureConstants.Manholes.BOTTOM_STATUS);

            AddDependencyForValidation(
                StructureConstants.Manholes.BOTTOM_LEVEL,
                StructureConstants.Manholes.TOP_LEVEL,
                StructureConstants.Manholes.TOP_STATUS,
                StructureConstants.Manholes.BOTTOM_STATUS);

            AddDependencyForValidation(
                StructureConstants.Manholes.BOTTOM_STATUS,
                StructureConstants.Manholes.TOP_LEVEL,
                StructureConstants.Manholes.TOP_STATUS,
                StructureConstants.Manholes.BOTTOM_LEVEL);
        }

        protected override void Init()
        {
            base.Init();

            DeclareCanValidate(StructureConstants.Manholes.ELEMENT_NAME,
                StructureConstants.Manholes.TOP_LEVEL,
                StructureConstants.Manholes.TOP_STATUS,
                StructureConstants.Manholes.BOTTOM_LEVEL,
                StructureConstants.Manholes.BOTTOM_STATUS);
        }

        /// <summary>
        /// Performs value validate: getting manhole levels and statuses in IFOGValuesDictionary
        /// going along manhole top and bottom levels and statuses:
        /// - if manhole status is level not valid (has no level) - show warning and allow to ignore
        /// - if manhole level is NULL - show warning and allow to ignore
        /// </summary>
        public override IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
        {
            IFOGValuesDictionary additionalDictionary = CollectAdditionalObjectsForValidation(sender, propertyName, value);

            // && binds tighter than ||, so this reads: a status field whose value is undetermined,
            // or a level field whose value is invalid. Edits to any other property produce no
            // warning.
            if ((propertyName == StructureConstants.Manholes.TOP_STATUS ||
                propertyName == StructureConstants.Manholes.BOTTOM_STATUS) && !FogBaseValidator.IsStatusDetermined(additionalDictionary.GetShort(propertyName)) ||
                (propertyName == StructureConstants.Manholes.TOP_LEVEL ||
                 propertyName == StructureConstants.Manholes.BOTTOM_LEVEL) && !FogBaseValidator.IsLevelValid(additionalDictionary.GetDouble(propertyName)))
            {
                return new FOGValidationResult(Resources.WARNING_MANHOLE_WITHOUT_TOP_BOTTOM_LEVELS_KEEP_VALUE_QUESTION, false,
                                                FogValidationResultTypes.Warning, propertyName, value, sender);
            }

            return null;
        }

        /// <summary>
        /// If manhole has a missing or undetermined level status or a missing level
        /// then show it with special symbol (square).
        /// </summary>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, 1);

            IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            string stopstatus = manholes.Fields.FindESRIName(StructureConstants.Manholes.TOP_STATUS);
            string sbottom = manholes.Fields.FindESRIName(StructureConstants.Manholes.BOTTOM_STATUS);
            string sTop = manholes.Fields.FindESRIName(StructureConstants.Manholes.TOP_LEVEL);
            string sBottom = manholes.Fields.FindESRIName(StructureConstants.Manholes.BOTTOM_LEVEL);
            // Placeholders: {0} top status, {1} the value 3, {2} bottom status, {3} top level, {4}
            // bottom level. A manhole matches when either status is null or 3, or either level is
            // null; for example, top status 3 with both levels present still matches.
            string where = string.Format("({0} IS NULL) OR ({0}={1}) OR ({2} IS NULL) OR ({2}={1}) OR ({3} IS NULL) OR ({4} IS NULL)", 
                stopstatus, (short)3, sbottom, sTop, sBottom);
            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = where;

            // A fresh simple renderer draws every matched manhole with a red square marker of size
            // 12.
            featureLayer.Renderer = new SimpleRendererClass();
            ((ISimpleRenderer)featureLayer.Renderer).Symbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSSquare, 12.0,
                GraphicalUtils.CreateColor(GraphicalUtils.GetRGBColor(255, 0, 0)), null, 0);

            // The data source is the project's manhole feature class, filtered by the definition
            // expression set above.
            featureLayer.FeatureClass = manholes.ESRIFeatureClass;

            // Uses the same where clause, so the count equals the number of manholes the layer
            // draws.
            int invalidCountItems = GdbUtils.GetFeatureCount(featureLayer.FeatureClass,
                GdbUtils.CreateQueryFilter(string.Empty, where));

            // This single step matches the total of 1 passed to Initialize.
            trackCancel.Step();

            return new LayerValidationResult { AbleToValidate = true, InvalidItemsCount = invalidCountItems };
        }
    }
}
