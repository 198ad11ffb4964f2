/*
 * Warns when a pipe whose structure type is Pipe has an unusable from/to level or an undetermined
 * from/to status. The constructor links the four level and status fields to each other and to the
 * structure type, so editing any one of them gets the others rechecked. ValidateObject checks a
 * single edited value against the structure type gathered by the base class. ValidateLayer states
 * the same rule as an SQL definition expression, draws the matching pipes as thick orange lines
 * and counts them. Init limits the validator to the four level and status fields of the Pipes
 * element.
 */
using System;
using FOG.Interfaces;
using FOG.Common;
using FOG.Project.Validation;
using FOG.Common.ArcGisSystem;
using FOG.Project.DorneTia;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides validation of the Pipe FromLevel\ToLevel fields.
    /// </summary>
    public sealed class HEValidatorPipeWithoutFromToLevels : FogSingleGroupValidator
    {
        /// <summary>
        /// Each call names one trigger field and the fields to revalidate with it. The four lists
        /// are symmetric: each holds the other three level/status fields plus the structure type.
        /// </summary>
        public HEValidatorPipeWithoutFromToLevels(ICalveNia project)
            : base(project)
        {
            // если изменяются значения FromLevel\ToLevel, нужно проверить зависимые поля.
            AddDependencyForValidation(StructureConstants.Pipes.FROM_LEVEL,
                new string[] {
                    StructureConstants.Pipes.FROM_STATUS,
                    StructureConstants.Pipes.TO_LEVEL,
                    StructureConstants.Pipes.TO_STATUS,
                    HeStructureConstants.Pipes.STRUCTURE_TYPE
                });
            // если изменяются значения FromStatus, нужно проверить зависимые поля.
            AddDependencyForValidation(StructureConstants.Pipes.FROM_STATUS,
                new string[] {
                    StructureConstants.Pipes.FROM_LEVEL,
                    StructureConstants.Pipes.TO_LEVEL,
                    StructureConstants.Pipes.TO_STATUS,
                    HeStructureConstants.Pipes.STRUCTURE_TYPE
                });
            // если изменяются значения ToLevel, нужно проверить зависимые поля.
            AddDependencyForValidation(StructureConstants.Pipes.TO_LEVEL,
                new string[] {
                    StructureConstants.Pipes.FROM_LEVEL,
                    StructureConstants.Pipes.FROM_STATUS,                    
                    StructureConstants.Pipes.TO_STATUS,
                    HeStructureConstants.Pipes.STRUCTURE_TYPE
                });
            // если изменяются значения ToStatus, нужно проверить зависимые поля.
            AddDependencyForValidation(StructureConstants.Pipes.TO_STATUS,
                new string[] {
                    StructureConstants.Pipes.FROM_LEVEL,
                    StructureConstants.Pipes.FROM_STATUS,
                    StructureConstants.Pipes.TO_LEVEL,
                    HeStructureConstants.Pipes.STRUCTURE_TYPE
                });
        }

        /// <summary>
        /// Validates single value of the pipe's object.
        /// </summary>
        /// <param name="sender">Pipe.</param>
        /// <param name="propertyName">Name of the Pipe's object.</param>
        /// <param name="value">Value of the Pipe's object.</param>
        /// <returns></returns>
        public override IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
        {            
            // Gathers the values of the dependent fields. The structure type is read from this
            // dictionary with Pipe as the fallback, so a pipe without a structure type value is
            // treated as a plain pipe and checked.
            IFOGValuesDictionary additionalObjects = base.CollectAdditionalObjectsForValidation(sender, propertyName, value);

            // если Pipe - акутальная труба
            if (additionalObjects.GetShort(HeStructureConstants.Pipes.STRUCTURE_TYPE, (short) HePipeStructureType.Pipe) ==
                (short) HePipeStructureType.Pipe)
            {
                if (propertyName == StructureConstants.Pipes.FROM_LEVEL ||
                    propertyName == StructureConstants.Pipes.TO_LEVEL)
                {
                    // Only the incoming value is checked, converted to double, not the stored
                    // level of the other end.
                    if (!FogBaseValidator.IsLevelValid(FogValuesConverter.ToDouble(value)))
                    {
                        return new FOGValidationResult(Properties.Resources.WARNING_PIPE_WITHOUT_FROM_TO_LEVELS, false,
                            FogValidationResultTypes.Warning, propertyName, value, sender);
                    }                    
                }
                else if (propertyName == StructureConstants.Pipes.FROM_STATUS ||
                    propertyName == StructureConstants.Pipes.TO_STATUS)
                {
                    // Statuses are converted to short before checking whether the measurement
                    // status is determined.
                    if (!FogBaseValidator.IsStatusDetermined(FogValuesConverter.ToShort(value)))
                    {
                        return new FOGValidationResult(Properties.Resources.WARNING_PIPE_WITHOUT_FROM_TO_LEVELS, false,
                            FogValidationResultTypes.Warning, propertyName, value, sender);
                    }
                }
            }

            // Null means no finding. Other structure types, other properties and acceptable values
            // all end here.
            return null;
        }

        /// <summary>
        /// Validates Pipes layer.
        /// </summary>
        /// <param name="featureLayer">Pipes layer.</param>
        /// <param name="trackCancel">Progresser.</param>
        /// <returns></returns>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            // One progress step in total, taken after the count below.
            trackCancel.Initialize(Common.Properties.Resources.PROCESSING, 1);

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // Logical field names are mapped to the geodatabase column names that the SQL
            // expression below needs.
            string fromStatusField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_STATUS);
            string toStatusField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_STATUS);
            string fromLevelField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_LEVEL);
            string toLevelField = pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_LEVEL);
            string typeField = pipeElement.Fields.FindESRIName(HeStructureConstants.Pipes.STRUCTURE_TYPE);

            // For type column T, status columns FS and TS, level columns FL and TL and the
            // not-defined code N, this yields ((T IS NULL) OR (T=1)) AND ((FS IS NULL) OR (FS=N)
            // OR (TS IS NULL) OR (TS=N) OR (FL IS NULL) OR (TL IS NULL)). Placeholder 3 is reused
            // for both statuses, and levels are tested here only for NULL.
            string definitionExpression = String.Format("(({0} IS NULL) OR ({0}={1})) AND (" +
                "({2} IS NULL) OR ({2}={3}) " +
                "OR ({4} IS NULL) OR ({4}={3}) " +
                "OR ({5} IS NULL) OR ({6} IS NULL))",
                typeField, (short)HePipeStructureType.Pipe, 
                fromStatusField, (short)fogMeasurementTypes.fogMeasTypeNotDefined,
                toStatusField, fromLevelField, toLevelField);

            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = definitionExpression;
            featureLayer.Renderer = (IFeatureRenderer)(new SimpleRendererClass());
            // Solid cartographic line, width 5, colour RGB 255,170,0.
            ICartographicLineSymbol lineSymbol = GraphicalUtils.CreateCartographicLineSymbol(
                    GraphicalUtils.CreateLineTemplateForSimpleStyle(esriSimpleLineStyle.esriSLSSolid), // simple line style
                    5.0, // width
                    GraphicalUtils.CreateColor(255, 170, 0), // color
                    false);
            // Round joins draw the bends of the wide line rounded.
            lineSymbol.Join = esriLineJoinStyle.esriLJSRound;
            ((ISimpleRenderer)featureLayer.Renderer).Symbol = (ISymbol)lineSymbol;

            featureLayer.FeatureClass = pipeElement.ESRIFeatureClass;

            // The count runs the same expression as a query filter on the feature class, so it
            // matches the set of features the layer shows.
            int invalidCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass, GdbUtils.CreateQueryFilter(string.Empty, definitionExpression));

            trackCancel.Step();

            // AbleToValidate is set to true unconditionally.
            return new LayerValidationResult { AbleToValidate = true, InvalidItemsCount = invalidCount };
        }

        /// <summary>
        /// See base.
        /// </summary>
        protected override void Init()
        {
            // The structure type is a dependency above but is not declared here, so it is not
            // among the fields this validator declares it can validate.
            DeclareCanValidate(StructureConstants.Pipes.ELEMENT_NAME, new string[] {
                StructureConstants.Pipes.FROM_LEVEL,
                StructureConstants.Pipes.FROM_STATUS,
                StructureConstants.Pipes.TO_LEVEL,
                StructureConstants.Pipes.TO_STATUS});
        }        
    }
}
