/*
 * Base for validators that check a whole feature layer rather than single objects: it rejects
 * every element-field query and returns null from both object-validation methods. Subclasses
 * supply ValidateLayer and can use the shared Structure property.
 */
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
    public abstract class FogErrorLayerValidator : IFogValidator, IFogLayerValidator, IFogObjectValidator
    {
        #region Public properties

        public IFogStructure Structure { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns false for any element and field, so field-level checks never select this
        /// validator.
        /// </summary>
        public bool CanValidateElementField(string fogElementName, string fogFieldName)
        {
            return false;
        }

        public abstract ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel);

        public IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
        {
            return null;
        }

        public IFogValidationResult ValidateWithPredefinedValues(IFogObject sender, string propertyName, object value,
            IFOGValuesDictionary predefinedValues)
        {
            return null;
        }

        #endregion
    }
}
