/*
 * Labels a layer with one annotation group per sewer system type, so each type can get its own
 * colour and symbol. Binding takes the element and the name of its type field, then renames each
 * SewerTypes entry after the matching code in that field's coded-value domain.
 * ConstructAnnotations replaces the layer's groups with one per entry, each filtered by a where
 * clause on the type code. Each group is built like the single-colour group, except that colour
 * and symbol come from the format's per-subtype methods.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// base class for layer labeling generators that require distinct annotation settings for all
    /// possible sewer system types. 
    /// uses type dependent labeling format with methods for generating text symbols / colors
    /// </summary>
    public abstract class SewerTypeDependentLayerLabelingGenerator : BaseLayerLabelingGenerator, ISewerTypeDependentLayerLabelingGenerator
    {
        #region public

        #region binding

        public string TypeField { get; protected set; }

        /// <summary>
        /// TypeField is set before the domain lookup, which reads it.
        /// </summary>
        public void InitializeLayerBinding(IFogElement targetElement, string typeField)
        {
            InitializeBaseLayerBinding(targetElement);
            TypeField = typeField;
            UpdatePipeTypeDescriptionsFromFieldDomain();
        }

        /// <summary>
        /// Without a coded-value domain, the types keep their current names, by default the code as
        /// text.
        /// </summary>
        protected virtual void UpdatePipeTypeDescriptionsFromFieldDomain()
        {
            // build field name dependent pipe type text options
            // update pipe type name based on field domain
            var typeField = ((IDbSetFields)TargetElement.Fields).FindESRIField(TypeField);
            var typeFieldDomain = typeField.Domain as ICodedValueDomain;

            if (typeFieldDomain == null)
                return;

            var typeFieldMap = new Dictionary<int, string>();

            for (int i = 0; i < typeFieldDomain.CodeCount; i++)
            {
                // Domain values are converted to int; a repeated code keeps the last name, and
                // codes with no matching sewer type are ignored.
                int code = Convert.ToInt32(typeFieldDomain.get_Value(i));
                string name = typeFieldDomain.get_Name(i);

                typeFieldMap[code] = name;
            }

            // Example: an entry with code 2 takes the domain's name for 2, and one with code 7
            // absent from the domain keeps its name.
            foreach (var sewerType in SewerTypes)
            {
                string temp;

                if (typeFieldMap.TryGetValue(sewerType.SewerTypeCode, out temp))
                {
                    sewerType.SewerTypeName = temp;
                }
            }
        }

        #endregion

        #region ILayerLabelingGenerator Members

        public override void ConstructAnnotations()
        {
            var anLayerProps = (IAnnotateLayerPropertiesCollection2)TargetFeatureLayer.AnnotationProperties;

            anLayerProps.Clear();

            // The where clauses use this layer field name resolved from TypeField.
            string typeFieldName = ((IDbSetFields)TargetElement.Fields).FindESRILayerFieldName(TypeField);

            // An empty SewerTypes list leaves the layer with no annotation groups; the list order
            // sets the group order.
            foreach (var sewerType in SewerTypes)
            {
                IAnnotateLayerProperties annotationGroup = ConstructAnnotationForType(sewerType, typeFieldName);
                anLayerProps.Add(annotationGroup);
            }
        }


        #endregion

        #endregion

        #region protected

        protected List<SewerSystemTypeDescription> SewerTypes = new List<SewerSystemTypeDescription>();

        /// <summary>
        /// Holds a type, its domain code and a display name that starts as the code text, e.g. "3",
        /// until a domain name replaces it.
        /// </summary>
        protected class SewerSystemTypeDescription : ISewerSystemTypeDescription
        {
            public SewerSystemTypeDescription(ThreeSewerSystemType sewerType, int sewerTypeCode)
            {
                SewerType = sewerType;
                SewerTypeCode = sewerTypeCode;
                SewerTypeName = sewerTypeCode.ToString();
            }

            public ThreeSewerSystemType SewerType
            {
                get; private set;
            }


            public int SewerTypeCode
            {
                get; private set;
            }

            public string SewerTypeName
            {
                get; set;
            }
        }

        protected virtual IAnnotateLayerProperties ConstructAnnotationForType(
            SewerSystemTypeDescription sewerType,
            string typeFieldName)
        {
            IAnnotateLayerProperties anProperties = (IAnnotateLayerProperties)new LabelEngineLayerProperties();
            ILabelEngineLayerProperties labelProperties = (ILabelEngineLayerProperties)anProperties;

            // Each group is named after its type.
            anProperties.Class = sewerType.SewerTypeName;
            // For field TYP and code 3 this gives "TYP" = 3 with the name in double quotes, so
            // each group draws only the features of its type.
            anProperties.WhereClause = String.Format("\"{0}\" = {1}", typeFieldName, sewerType.SewerTypeCode);
            anProperties.DisplayAnnotation = true;

            ILineLabelPosition linePosition = ((ILabelEngineLayerProperties)anProperties).BasicOverposterLayerProperties.LineLabelPosition;
            {
                linePosition.Below = linePosition.Above = linePosition.AtEnd = linePosition.AtStart = linePosition.Horizontal =
                                            linePosition.Left = linePosition.Perpendicular = linePosition.ProduceCurvedLabels =
                                            linePosition.Right = false;
                linePosition.InLine = linePosition.OnTop = linePosition.Parallel = true;
            }
            ((ILabelEngineLayerProperties)anProperties).BasicOverposterLayerProperties.LineLabelPosition = linePosition;

            if (TargetFeatureLayer.FeatureClass.ShapeType == ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint)
            {
                IPointPlacementPriorities priorities = labelProperties.BasicOverposterLayerProperties.PointPlacementPriorities;
                priorities.AboveCenter = priorities.AboveLeft = priorities.CenterLeft = 3;
                // BelowLeft also gets priority 2 here.
                priorities.AboveRight = priorities.BelowCenter = priorities.CenterRight = priorities.BelowLeft = 2;
                priorities.BelowRight = 1;
                labelProperties.BasicOverposterLayerProperties.PointPlacementPriorities = priorities;
            }

            var labelExpression = LabelingExpression;
            var labelingFormat = (ISewerSystemLabelingFormat)LabelingFormat;
            var targetElement = TargetElement;
            // Colour and symbol are chosen per sewer type, so each group can differ.
            var labelColor = labelingFormat.CreateTextColorForSubtype(sewerType, targetElement);

            ApplyLabelingExpressionToLabelingGroup(
                labelEngineProperties: labelProperties,
                labelExpression: labelExpression,
                labelColor: labelColor,
                targetElement: targetElement);

            labelProperties.Symbol = labelingFormat.CreateTextSymbolForSubtype(sewerType, targetElement);

            return anProperties;
        }

        #endregion
    }
}
