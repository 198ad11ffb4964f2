using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Validation;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// HeWeirWithManholeValidator provides validation of the Weir - with Upstream/Downstream Manholes information.
    /// So validation based on upstream or downstream table information.
    /// Also related from/to pipes checked.
    /// </summary>
    public abstract class HeWeirWithManholeValidator : FogSingleGroupValidator
    {
        /// <summary>
        /// Gets or sets Weir elevation.
        /// </summary>
        protected string StructureLevelField { get; set; }

        /// <summary>
        /// Gets or sets name of the field (manhole id) which is an inter table link.
        /// </summary>
        protected string ManholeForeignKeyField { get; set; }

        /// <summary>
        /// Gets or sets Manhole Bottom/Top level value.
        /// </summary>
        protected string ManholeLevelField { get; set; }

        /// <summary>
        /// Gets or sets Manhole Bottom/TopStatus value.
        /// </summary>
        protected string ManholeStatusField { get; set; }

        protected string ErrorMessage { get; set; }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="project"></param>
        protected HeWeirWithManholeValidator(ICalveNia project)
            : base(project)
        {            
        }        

        /// <summary>
        /// See base.
        /// </summary>
        protected override void Init()
        {
            base.Init();        

            DeclareCanValidate(HeStructureConstants.Weirs.ELEMENT_NAME, new string[] { });
        }

        /// <summary>
        /// See base.
        /// </summary>
        protected override IFOGValuesDictionary CollectAdditionalObjectsForValidation(IFogObject fogObject, string propertyName, object value, IFOGValuesDictionary baseAdditionalValues)
        {
            baseAdditionalValues = base.CollectAdditionalObjectsForValidation(fogObject, propertyName, value, baseAdditionalValues);

            // Only the single level and status pair named by the subclass is gathered.
            if (!baseAdditionalValues.ContainsKey("Pipe.Manhole." + ManholeLevelField))
            {
                string manholeId = (string)fogObject.GetValue(ManholeForeignKeyField);
                foreach (IFogObject manhole in fogObject.GetAssociatedObjects("Pipe.Manhole"))
                {
                    if (manhole.ID == manholeId)
                    {
                        baseAdditionalValues["Pipe.Manhole." + ManholeLevelField] = manhole.GetValue(ManholeLevelField);
                        baseAdditionalValues["Pipe.Manhole." + ManholeStatusField] = manhole.GetValue(ManholeStatusField);
                        break;
                    }
                }
            }

            if (!baseAdditionalValues.ContainsKey(StructureLevelField))
            {
                baseAdditionalValues[StructureLevelField] = fogObject.GetValue(StructureLevelField);
            }

            return baseAdditionalValues;
        }

        /// <summary>
        /// Validates weir object.
        /// </summary>
        /// <remarks>
        /// We only validate an object if we've passed all prerequisites:
        /// 1) we've found an associated upstream or downstream manhole that is a single one for the weirs;
        /// 2) we've found weir's level;
        /// 3) we've found upstream or downstream manhole's top level;
        /// 4) we've found upstream or downstream manhole's top status of the element.
        /// </remarks>
        /// <param name="sender">Weir object.</param>        
        /// <param name="propertyName">Name of the weir object wich value is needed to be validated.</param>
        /// <param name="value">Weir object's value which is needed to be validated.</param>
        /// <param name="additionalValues"></param>
        /// <returns></returns>
        public override IFogValidationResult Validate(IFogObject sender,
            string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            additionalValues = CollectAdditionalObjectsForValidation(sender, 
                propertyName, value, additionalValues);          
  
            if (additionalValues != null)
            {
                double weirLevel = additionalValues.GetDouble(StructureLevelField);
                short manholeLevelStatus = additionalValues.GetShort(
                    "Pipe.Manhole." + ManholeStatusField, (short)(-1));
                double manholeLevel = additionalValues.GetDouble(
                    "Pipe.Manhole." + ManholeLevelField, double.MinValue);                

                // An unknown status or invalid manhole level leaves the weir unflagged; only a
                // determined, valid level that the subclass rejects gives the warning.
                if (FogBaseValidator.IsStatusDetermined(manholeLevelStatus) &&                    
                    FogBaseValidator.IsLevelValid(manholeLevel) &&                    
                    !ValidateLevels(weirLevel, manholeLevel))
                {
                    return new FOGValidationResult(ErrorMessage, false,
                            FogValidationResultTypes.Warning, propertyName, value, sender);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when the weir level fits the chosen manhole level.
        /// </summary>
        protected abstract bool ValidateLevels(double weirLevel, double manholeLevel);

        /// <summary>
        /// See base.
        /// </summary>
        /// <param name="featureLayer"></param>
        /// <param name="trackCancel"></param>
        /// <returns></returns>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            string definitionQuery = GetDefinitionQuery();
            // Weirs are joined to manholes so the manhole fields can be used in the definition
            // query.
            bool ableToValidate = JoinAndFilterTables(featureLayer, HeStructureConstants.Weirs.ELEMENT_NAME, ManholeForeignKeyField,
                StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, definitionQuery);

            featureLayer.Renderer = (IFeatureRenderer)(new SimpleRendererClass());
            ((ISimpleRenderer)featureLayer.Renderer).Symbol =
                GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle,
                                                        12.0,
                                                        GraphicalUtils.GetRGBColor(255, 0, 0), 0, 1.0);
            IFeatureClass layerFeatureClass = featureLayer.DisplayFeatureClass;
            int invalidCount = GdbUtils.GetFeatureCount(layerFeatureClass, GdbUtils.CreateQueryFilter("", definitionQuery));

            return new LayerValidationResult { AbleToValidate = ableToValidate, InvalidItemsCount = invalidCount };
        }

        private string GetDefinitionQuery()
        {
            IFogElement weirElement = Structure[HeStructureConstants.Weirs.ELEMENT_NAME];
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            // The names say bottom, but these hold whichever field ManholeLevelField and
            // ManholeStatusField name.
            string manholeBottomLevel = manholeElement.Fields.GetQualifiedESRIName(ManholeLevelField);
            string manholeBottomStatus = manholeElement.Fields.GetQualifiedESRIName(ManholeStatusField);

            string definitionQuery = FogQueryConstructor.And(new string[] {FogQueryConstructor.FieldIsNotNull(manholeBottomStatus),
                FogQueryConstructor.FieldIsNotEqual(manholeBottomStatus, (int)fogMeasurementTypes.fogMeasTypeNotDefined)});

            return FogQueryConstructor.And(new string[] { definitionQuery,
                GetLevelsQueryPart(manholeBottomLevel, weirElement.Fields.GetQualifiedESRIName(StructureLevelField))});
        }

        /// <summary>
        /// Gets WHERE query part for the weir validation on the levels basis.
        /// </summary>
        /// <param name="manholeLevelField">Manhole elevation.</param>
        /// <param name="weirLevelField">Weir elevation.</param>
        /// <returns></returns>
        protected abstract string GetLevelsQueryPart(string manholeLevelField, string weirLevelField);
    }
}
