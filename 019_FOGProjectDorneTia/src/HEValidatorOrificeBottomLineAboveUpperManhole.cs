/*
 * Warns when an orifice's bottom line lies above the top level of its upstream manhole, both for a
 * single edit and for a whole layer. For one object, CollectAdditionalObjectsForValidation adds
 * the upstream manhole's top level and status under Pipe.Manhole keys unless the caller supplied
 * them, and Validate compares those values with the bottom line. For a layer, ValidateLayer joins
 * orifices to manholes on the from-manhole ID and filters the rows with a definition query. It
 * then draws the matching features as red squares and counts them.
 */
using System;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;
using FOG.Project.Validation;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validates when Orifice bottom line or the level or status of Upper Manhole changes that Orifice bottom should lie between 
    /// </summary>
    public class HEValidatorOrificeBottomLineAboveUpperManhole : FogSingleGroupValidator
    {
        public HEValidatorOrificeBottomLineAboveUpperManhole(ICalveNia project)
            : base(project)
        {
            // The dependencies use the same Pipe.Manhole keys that
            // CollectAdditionalObjectsForValidation fills, so a change to the manhole's top level
            // or top status leads back to the orifice bottom line.
            string pipeManholeGroupName = string.Format("{0}.{1}", StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME);

            AddDependencyForValidation(string.Format("{0}.{1}", pipeManholeGroupName, StructureConstants.Manholes.TOP_LEVEL),
                                       HeStructureConstants.Orifices.BOTTOM_LINE);

            AddDependencyForValidation(string.Format("{0}.{1}", pipeManholeGroupName, StructureConstants.Manholes.TOP_STATUS),
                                       HeStructureConstants.Orifices.BOTTOM_LINE);
        }

        protected override void Init()
        {
            base.Init();
            DeclareCanValidate(HeStructureConstants.Orifices.ELEMENT_NAME, HeStructureConstants.Orifices.BOTTOM_LINE);
        }

        protected override IFOGValuesDictionary CollectAdditionalObjectsForValidation(IFogObject fogObject, string propertyName, object value, IFOGValuesDictionary baseAdditionalValues)
        {
            baseAdditionalValues = base.CollectAdditionalObjectsForValidation(fogObject, propertyName, value, baseAdditionalValues);

            string pipeManholeGroupName = string.Format("{0}.{1}", StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME);
            string pipeManholeLevel = string.Format("{0}.{1}", pipeManholeGroupName, StructureConstants.Manholes.TOP_LEVEL);
            string pipeManholeStatus = string.Format("{0}.{1}", pipeManholeGroupName, StructureConstants.Manholes.TOP_STATUS);


            // Only the level key is tested. If a caller passed the level, the status is taken from
            // the caller too and no lookup is made, which is the case when the manhole validator
            // calls in with its own values.
            if (!baseAdditionalValues.ContainsKey(pipeManholeLevel))
            {
                //retrieving pipe bottom level and status
                var upManholeId = (string)fogObject.GetValue(HeStructureConstants.Orifices.FROM_MANHOLE_ID);

                // Of the associated manholes, only the one whose ID equals the orifice's
                // from-manhole ID is used. If none matches, nothing is added and Validate reads
                // its defaults.
                var manholes = fogObject.GetAssociatedObjects(pipeManholeGroupName);

                foreach (IFogObject manhole in manholes)
                {
                    if (manhole.ID == upManholeId)
                    {
                        baseAdditionalValues[pipeManholeLevel] = manhole.GetValue(StructureConstants.Manholes.TOP_LEVEL);
                        baseAdditionalValues[pipeManholeStatus] = manhole.GetValue(StructureConstants.Manholes.TOP_STATUS);
                        break;
                    }
                }

            }
            return baseAdditionalValues;
        }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            additionalValues = CollectAdditionalObjectsForValidation(sender, propertyName, value, additionalValues);

            if (additionalValues != null)
            {
                double bottomLine = additionalValues.GetDouble(HeStructureConstants.Orifices.BOTTOM_LINE);

                string manholeGroupName = string.Format("{0}.{1}", StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME);
                string manholeLevel = string.Format("{0}.{1}", manholeGroupName, StructureConstants.Manholes.TOP_LEVEL);
                string manholeStatus = string.Format("{0}.{1}", manholeGroupName, StructureConstants.Manholes.TOP_STATUS);

                // Missing keys give -1 and double.MinValue instead of throwing.
                var manholeStatusStatus = additionalValues.GetShort(manholeStatus, -1);
                var manholeTopLevel = additionalValues.GetDouble(manholeLevel, double.MinValue);

                // Warns only when both levels are valid, the status is determined and the top is
                // strictly below the bottom line. For example, a top of 10.0 with a bottom of 10.5
                // warns, and a bottom of 10.0 does not.
                if (FogBaseValidator.IsLevelValid(bottomLine) && FogBaseValidator.IsLevelValid(manholeTopLevel) &&
                    FogBaseValidator.IsStatusDetermined(manholeStatusStatus) && manholeTopLevel < bottomLine)
                {

                    // The warning carries the edited property, its new value and the orifice as
                    // the object.
                    return new FOGValidationResult(Resources.WARNING_ORIFICE_BOTTOM_EXCEEDS_TOP_LEVEL_KEEP_PREVIOUS_QUESTION,
                                                   false,
                                                   FogValidationResultTypes.Warning,
                                                   propertyName, value, sender);
                }
            }
            return null;
        }

        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            string definitionQuery = GetDefinitionQuery();

            // The join outcome becomes AbleToValidate; rendering and counting still run when it is
            // false.
            bool layerValidated = JoinAndFilterTables(featureLayer,
                HeStructureConstants.Orifices.ELEMENT_NAME,
                HeStructureConstants.Orifices.FROM_MANHOLE_ID,
                StructureConstants.Manholes.ELEMENT_NAME,
                StructureConstants.Manholes.MANHOLE_ID, definitionQuery);

            // Replaces any existing renderer, so every feature left by the definition query is
            // drawn as a red square of size 12.
            featureLayer.Renderer = new SimpleRenderer();
            ((ISimpleRenderer)featureLayer.Renderer).Symbol = GraphicalUtils.CreateSimpleMarkerSymbol(
                esriSimpleMarkerStyle.esriSMSSquare, 12d, GraphicalUtils.GetRGBColor(255, 0, 0), 0, 1d);

            var esriFeatureClass = featureLayer.DisplayFeatureClass;

            // Counts the features on the display feature class with the same query, so the count
            // covers the joined orifice and manhole data.
            int invalidCount = GdbUtils.GetFeatureCount(esriFeatureClass, GdbUtils.CreateQueryFilter(String.Empty, definitionQuery));

            return new LayerValidationResult() { AbleToValidate = layerValidated, InvalidItemsCount = invalidCount };
        }

        private string GetDefinitionQuery()
        {
            var orificeElement = Structure[HeStructureConstants.Orifices.ELEMENT_NAME];
            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            string manholeLevel = manholeElement.Fields.GetQualifiedESRIName(StructureConstants.Manholes.TOP_LEVEL);
            string manholeStatus = manholeElement.Fields.GetQualifiedESRIName(StructureConstants.Manholes.TOP_STATUS);

            // The placeholders are {0} the manhole status, {1} the numeric NoData code, {2} the
            // manhole top level and {3} the orifice bottom line. The query selects the invalid
            // rows: the status is present and not NoData, and the bottom is at or above the top,
            // so equal levels also count.
            return String.Format("({0} IS NOT NULL) AND ({0}<>{1}) AND {3}>={2}", manholeStatus, (short)fogMeasurementTypes.NoData, manholeLevel,
                                 orificeElement.Fields.GetQualifiedESRIName(HeStructureConstants.Orifices.BOTTOM_LINE));
        }

    }
}
