/*
 * Base for object and layer validators, supplying neutral defaults that subclasses override. By
 * default, object validation returns null, meaning no warning, and layer validation reports that
 * it could not validate. Subclasses override Init and call DeclareCanValidate to register the
 * element fields they handle, and CanValidateElementField answers from that registry. Helpers
 * supply a tolerance derived from settings, dotted qualified names, and a join of a second table
 * onto a feature layer.
 */
namespace FOG.Project.Validation
{
    using System;
    using System.Collections.Generic;

    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;

    using FOG.Interfaces;
    using FOG.Common;

    public abstract class FogObjectValidator : IFogValidator, IFogLayerValidator, IFogObjectValidator
    {
        protected ICalveNia m_project;
        /// <summary>
        /// Maps each element name to the set of field names this validator has declared it can
        /// check.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> m_validatableElementFields;

        protected FogObjectValidator(ICalveNia project)
        {
            this.m_project = project;
            // Created before Init runs, because Init is where subclasses call DeclareCanValidate.
            this.m_validatableElementFields = new Dictionary<string, HashSet<string>>();
            // Runs from the base constructor, before any derived constructor body, so fields a
            // subclass assigns in its constructor are still unassigned inside Init.
            Init();
        }

        protected IFogStructure Structure
        {
            get { return this.m_project.Structure; }
        }

        protected IFogSettingsManager Settings
        {
            get { return this.m_project.ConfigurationManager.Extension.Options; }
        }

        protected virtual void Init()
        {
        }

        #region IFogObjectValidator Members

        public virtual bool CanValidateElementField(string fogElementName, string fogFieldName)
        {
            // An unknown element answers false instead of reaching the dictionary indexer.
            if (!m_validatableElementFields.ContainsKey(fogElementName))
            {
                return false;
            }
            return m_validatableElementFields[fogElementName].Contains(fogFieldName);
        }

        public virtual IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
        {
            return Validate(sender, propertyName, value, null);
        }

        public virtual IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            return null;
        }

        /// <summary>
        /// Same as ValidateObject, except that the caller's predefined values reach Validate
        /// instead of null.
        /// </summary>
        public IFogValidationResult ValidateWithPredefinedValues(IFogObject sender, string propertyName, object value, IFOGValuesDictionary predefinedValues)
        {
            return Validate(sender, propertyName, value, predefinedValues);
        }

        #endregion

        #region IFogLayerValidator Members

        public virtual ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            return new LayerValidationResult
            {
                AbleToValidate = false,
                InvalidItemsCount = 0
            };
        }

        #endregion

        #region Protected Methods

        protected void DeclareCanValidate(string elementName, params string[] internalFieldNames)
        {
            HashSet<string> resultCombination;
            // Repeated calls for one element merge into the same set, and the HashSet absorbs
            // duplicate field names.
            if (!m_validatableElementFields.TryGetValue(elementName, out resultCombination))
            {
                resultCombination = new HashSet<string>();
                m_validatableElementFields[elementName] = resultCombination;
            }

            if (internalFieldNames != null)
            {
                foreach (var internalFieldName in internalFieldNames)
                {
                    resultCombination.Add(internalFieldName);
                }
            }
        }

        private double? levelEpsilon;
        protected double LevelEpsilon
        {
            get
            {
                // Computed once and cached: a precision of 3 gives 10^-3 = 0.001. If reading the
                // setting throws, 1E-4 is cached instead.
                if (!levelEpsilon.HasValue)
                    try
                    {
                        levelEpsilon = Math.Pow(10, -Settings.ProjectSettings.NetworkLevelPrecision);
                    }
                    catch
                    {
                        levelEpsilon = 1E-4;
                    }
                return levelEpsilon.Value;
            }
        }

        /// <summary>
        /// Joins names with dots, so ("A", "B", "C") gives "A.B.C"; with no extra names, the first
        /// name is returned unchanged.
        /// </summary>
        protected string GetQualifiedName(string entityName, params string[] entityNames)
        {
            string qualifiedName = entityName;
            if (entityNames.Length > 0)
            {
                foreach (string name in entityNames)
                {
                    qualifiedName += "." + name;
                }
            }
            return qualifiedName;
        }

        protected bool JoinAndFilterTables(IGeoFeatureLayer featureLayer, 
            string mainElementName, string foreignFieldFogName, string secondTable,
            string keyFieldName, string filter)
        {
            // These lookups sit outside the try block, so if one throws, the exception propagates
            // instead of producing false.
            var mainElement = Structure[mainElementName];
            var secondElement = Structure[secondTable];
            var foreignField = mainElement.Fields[foreignFieldFogName];
            var keyField = secondElement.Fields[keyFieldName];

            try
            {
                var featureRelClass = (IDisplayRelationshipClass)featureLayer;

                var memoryRelClassFactory = (IMemoryRelationshipClassFactory)(
                    new MemoryRelationshipClassFactoryClass());

                // The layer must use the main element's feature class before the join, because the
                // relationship is opened against featureLayer.FeatureClass.
                featureLayer.FeatureClass = mainElement.ESRIFeatureClass;

                // Builds an in-memory one-to-one relationship from the second table's key field to
                // the main table's foreign field. The left outer join keeps main features that
                // have no match.
                var relClass = memoryRelClassFactory.Open(
                    "relation",
                    (IObjectClass)secondElement.ESRIFeatureClass,
                    keyField.ESRIName,
                    (IObjectClass)featureLayer.FeatureClass,
                    foreignField.ESRIName,
                    "Forwards",
                    "Backwards",
                    esriRelCardinality.esriRelCardinalityOneToOne);

                featureRelClass.DisplayRelationshipClass(relClass, esriJoinType.esriLeftOuterJoin);
                ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = filter;

                return true;
            }
            catch (Exception)
            {
                // A failure while joining or filtering is reported only as false, even though the
                // layer's feature class may already have been replaced.
                return false;
            }
        }

        #endregion
    }
}
