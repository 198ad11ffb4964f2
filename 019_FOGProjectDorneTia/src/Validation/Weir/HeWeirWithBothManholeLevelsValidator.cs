using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Validation;

namespace FOG.Project.DorneTia.Validation.Weir
{
    /// <summary>
    /// HeWeirWithBothManholeLevelsValidator provides validation of the Weir - with both Upstream/Downstream Manholes information. So validation based on upstream and downstream manholes information. Also related from/to pipes checked.
    /// </summary>    
    public abstract class HeWeirWithBothManholeLevelsValidator : FogSingleGroupValidator
    {
        /// <summary>
        /// Gets or sets Weir elevation.
        /// </summary>
        protected string StructureLevelField { get; set; }

        protected string ManholeForeignKeyField { get; set; }

        protected string ErrorMessage { get; set; }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="project"></param>
        protected HeWeirWithBothManholeLevelsValidator(ICalveNia project)
            : base(project)
        {            
        }        

        /// <summary>
        /// See base.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // The empty field list means no single weir field is tied to this validator.
            DeclareCanValidate(HeStructureConstants.Weirs.ELEMENT_NAME, new string[] { });
        }

        /// <summary>
        /// See base.
        /// </summary>
        protected override IFOGValuesDictionary CollectAdditionalObjectsForValidation(IFogObject fogObject, string propertyName, object value, IFOGValuesDictionary baseAdditionalValues)
        {
            baseAdditionalValues = base.CollectAdditionalObjectsForValidation(fogObject, propertyName, value, baseAdditionalValues);

            AddManholeLevelInfoIfMissing(fogObject, StructureConstants.Manholes.TOP_LEVEL, StructureConstants.Manholes.TOP_STATUS, 
                baseAdditionalValues);
            AddManholeLevelInfoIfMissing(fogObject, StructureConstants.Manholes.BOTTOM_LEVEL, StructureConstants.Manholes.BOTTOM_STATUS, 
                baseAdditionalValues);

            // The weir level is read from the object only when the caller did not already supply
            // it.
            if (!baseAdditionalValues.ContainsKey(StructureLevelField))
            {
                baseAdditionalValues[StructureLevelField] = fogObject.GetValue(StructureLevelField);
            }
            
            return baseAdditionalValues;
        }

        /// <summary>
        /// Finds the manhole whose ID equals the weir's foreign key and copies the level and status
        /// under prefixed keys. If no manhole matches, nothing is added and the defaults in
        /// Validate apply.
        /// </summary>
        private void AddManholeLevelInfoIfMissing(IFogObject fogObject, string manholeLevelField, string manholeStatusField, 
            IFOGValuesDictionary baseAdditionalValues)
        {
            if (!baseAdditionalValues.ContainsKey("Pipe.Manhole." + manholeLevelField))
            {
                string manholeId = (string)fogObject.GetValue(ManholeForeignKeyField);
                foreach (IFogObject manhole in fogObject.GetAssociatedObjects("Pipe.Manhole"))
                {
                    // The ID comparison is a string equality, and only the first match is used.
                    if (manhole.ID == manholeId)
                    {
                        baseAdditionalValues["Pipe.Manhole." + manholeLevelField] = manhole.GetValue(manholeLevelField);
                        baseAdditionalValues["Pipe.Manhole." + manholeStatusField] = manhole.GetValue(manholeStatusField);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Validates weir object.
        /// </summary>
        /// <remarks>
        /// We only validate an object if we've passed all prerequisites:
        /// 1) we've found an associated upstream manhole that is a single one for the weirs;
        /// 2) we've found an associated downstream manhole that is a single one for the weirs;        
        /// 3) we've found weir's level;
        /// 4) we've found upstream manhole's top level;
        /// 5) we've found upstream manhole's top status of the element;
        /// 6) we've found upstream manhole's bottom level;
        /// 7) we've found upstream manhole's bottom status of the element;
        /// 8) we've found downstream manhole's top level;
        /// 9) we've found downstream manhole's top status of the element;
        /// 10) we've found downstream manhole's bottom level;
        /// 11) we've found downstream manhole's bottom status of the element.
        /// </remarks>
        /// <param name="sender">Weir object.</param>        
        /// <param name="propertyName">Name of the weir object wich value is needed to be validated.</param>
        /// <param name="value">Weir object's value which is needed to be validated.</param>
        /// <param name="additionalValues"></param>
        /// <returns></returns>
        public override IFogValidationResult Validate(IFogObject sender,
            string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            // If a value is missing, the status defaults to -1 and the level to double.MinValue.
            // This is meant to fail the determined and valid checks, so the weir is then left
            // unflagged.
            additionalValues = CollectAdditionalObjectsForValidation(sender, 
                propertyName, value, additionalValues);          
  
            if (additionalValues != null)
            {
                double weirLevel = additionalValues.GetDouble(StructureLevelField);
                short upstreamManholeTopLevelStatus = additionalValues.GetShort(
                    "Pipe.Manhole." + StructureConstants.Manholes.TOP_STATUS, (short)(-1));
                double upstreamManholeTopLevel = additionalValues.GetDouble(
                    "Pipe.Manhole." + StructureConstants.Manholes.TOP_LEVEL, double.MinValue);
                short upstreamManholeBottomLevelStatus = additionalValues.GetShort(
                    "Pipe.Manhole." + StructureConstants.Manholes.BOTTOM_STATUS, (short)(-1));
                double upstreamManholeBottomLevel = additionalValues.GetDouble(
                    "Pipe.Manhole." + StructureConstants.Manholes.BOTTOM_LEVEL, double.MinValue);

                // Only the upstream entries are read, and a warning is returned only when all four
                // manhole values are usable and the subclass rejects the levels.
                if (FogBaseValidator.IsStatusDetermined(upstreamManholeTopLevelStatus) &&
                    FogBaseValidator.IsStatusDetermined(upstreamManholeBottomLevelStatus) &&
                    FogBaseValidator.IsLevelValid(upstreamManholeTopLevel) &&
                    FogBaseValidator.IsLevelValid(upstreamManholeBottomLevel) &&
                    !ValidateLevels(weirLevel, upstreamManholeBottomLevel, upstreamManholeTopLevel))
                {
                    return new FOGValidationResult(ErrorMessage, false,
                            FogValidationResultTypes.Warning, propertyName, value, sender);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when the weir level fits between the manhole bottom and top.
        /// </summary>
        protected abstract bool ValidateLevels(double weirLevel, double manholeBottomLevel, double manholeTopLevel);

        /// <summary>
        /// See base.
        /// </summary>
        /// <param name="featureLayer"></param>
        /// <param name="trackCancel"></param>
        /// <returns></returns>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            // Weirs are joined to manholes through the foreign key, and the same query then drives
            // both the filter and the count.
            string definitionQuery = GetDefinitionQuery();
            bool ableToValidate = JoinAndFilterTables(featureLayer, HeStructureConstants.Weirs.ELEMENT_NAME, ManholeForeignKeyField,
                StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, definitionQuery);

            featureLayer.Renderer = (IFeatureRenderer)(new SimpleRendererClass());
            ((ISimpleRenderer)featureLayer.Renderer).Symbol =
                GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle,
                                                        12.0,
                                                        GraphicalUtils.GetRGBColor(255, 0, 0), 0, 1.0);
            // DisplayFeatureClass is counted because it carries the join, so the qualified manhole
            // fields in the query resolve.
            IFeatureClass layerFeatureClass = featureLayer.DisplayFeatureClass;
            int invalidCount = GdbUtils.GetFeatureCount(layerFeatureClass, GdbUtils.CreateQueryFilter(string.Empty, definitionQuery));

            return new LayerValidationResult { AbleToValidate = ableToValidate, InvalidItemsCount = invalidCount };
        }

        /// <summary>
        /// Builds a query that requires both manhole statuses to be non-null and determined, ANDed
        /// with the subclass's level condition.
        /// </summary>
        private string GetDefinitionQuery()
        {
            IFogElement weirElement = Structure[HeStructureConstants.Weirs.ELEMENT_NAME];
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            string upperManholeTopLevel = manholeElement.Fields.GetQualifiedESRIName(StructureConstants.Manholes.TOP_LEVEL);
            string upperManholeTopStatus = manholeElement.Fields.GetQualifiedESRIName(StructureConstants.Manholes.TOP_STATUS);
            string upperManholeBottomLevel = manholeElement.Fields.GetQualifiedESRIName(StructureConstants.Manholes.BOTTOM_LEVEL);
            string upperManholeBottomStatus = manholeElement.Fields.GetQualifiedESRIName(StructureConstants.Manholes.BOTTOM_STATUS);

            string definitionQuery = FogQueryConstructor.And(new string[]{FogQueryConstructor.FieldIsNotNull(upperManholeTopStatus),
                FogQueryConstructor.FieldIsNotEqual(upperManholeTopStatus, (int)fogMeasurementTypes.fogMeasTypeNotDefined)});
            string bottomStatusQuery = FogQueryConstructor.And(new string[] {FogQueryConstructor.FieldIsNotNull(upperManholeBottomStatus),
                FogQueryConstructor.FieldIsNotEqual(upperManholeBottomStatus, (int)fogMeasurementTypes.fogMeasTypeNotDefined)});
            string bothStatusesQuery = FogQueryConstructor.And(new string[]{definitionQuery, bottomStatusQuery});

            return FogQueryConstructor.And(new string[] { bothStatusesQuery,
               GetLevelsQueryPart(upperManholeBottomLevel, upperManholeTopLevel, weirElement.Fields.GetQualifiedESRIName(StructureLevelField))});
        }        

        /// <summary>
        /// Subclasses return a WHERE fragment that matches invalid weirs, using the qualified field
        /// names.
        /// </summary>
        protected abstract string GetLevelsQueryPart(string manholeBottomLevelField, string manholeTopLevelField, string weirLevelField);        
    }
}
