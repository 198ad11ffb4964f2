/*
 * Defines a settings node named Content, with its display name from resources. It also defines a
 * generator that labels a whole feature layer with one single-coloured annotation group. The
 * generator is bound to an element and given an expression and a format that must implement
 * ISingleColorLabelingFormat. ConstructAnnotations then replaces the layer's annotation groups
 * with the one built by ConstructSingleAnnotation, which sets placement, the VBScript expression
 * with its colour tag, and the text symbol.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Project.DorneTia.Extensions;
using FOG.Project.DorneTia.Properties;
using Fog.Application.Settings;
using Resources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    // binds together per layer settings
    internal class MultipleLayerLabelingContentSetting : FogSettings
    {
        #region public

        public MultipleLayerLabelingContentSetting(IFogExtension extension)
            : base(extension)
        {
            Name = "Content";
        }

        public override string DisplayName
        {
            get { return Resources.SETTINGS_CONTENT; }
        }
        #endregion
    }

    /// <summary>
    /// labeling generator for separately coloring labels based on the underlying object type
    /// </summary>
    public class SingleColorLayerLabelGenerator : BaseLayerLabelingGenerator, ISingleColorLayerLabelGenerator
    {
        #region public

        /// <summary>
        /// The cast holds for formats accepted by InitializeLabelingSettings and gives null before
        /// settings are given.
        /// </summary>
        public ISingleColorLabelingFormat SingleColorLabelingFormat
        {
            get { return (ISingleColorLabelingFormat)LabelingFormat; }
        }

        #region overrides
        public override void InitializeLabelingSettings(
                ILabelExpression labelingExpression,
                ILabelingFormat labelingFormat)
        {
            // Rejects other formats here so the later casts hold; a null format also fails this
            // check and throws.
            if (!(labelingFormat is ISingleColorLabelingFormat))
                throw new ArgumentException("Labeling format is not compatible with generator", "labelingFormat");

            base.InitializeLabelingSettings(labelingExpression, labelingFormat);
        }

        #endregion

        #region binding

        public void InitializeLayerBinding(IFogElement targetElement)
        {
            InitializeBaseLayerBinding(targetElement);
        }

        #endregion

        #region ILayerLabelingGenerator Members

        /// <summary>
        /// Needs binding and settings first, as it dereferences TargetFeatureLayer; existing groups
        /// are cleared, so repeated calls do not pile up groups.
        /// </summary>
        public override void ConstructAnnotations()
        {
            var anLayerProps = (IAnnotateLayerPropertiesCollection2)TargetFeatureLayer.AnnotationProperties;

            anLayerProps.Clear();

            IAnnotateLayerProperties annotationGroup = ConstructSingleAnnotation();
            anLayerProps.Add(annotationGroup);
        }


        #endregion

        #endregion

        #region protected
        protected virtual IAnnotateLayerProperties ConstructSingleAnnotation()
        {
            IAnnotateLayerProperties anProperties = (IAnnotateLayerProperties)new LabelEngineLayerProperties();
            ILabelEngineLayerProperties labelProperties = (ILabelEngineLayerProperties)anProperties;

            // An empty class name and where clause put every feature of the layer into this single
            // group.
            anProperties.Class = "";
            anProperties.WhereClause = "";
            anProperties.DisplayAnnotation = true;

            ILineLabelPosition linePosition = ((ILabelEngineLayerProperties)anProperties).BasicOverposterLayerProperties.LineLabelPosition;
            {
                // For lines, only in-line, on-top and parallel placement stay enabled.
                linePosition.Below = linePosition.Above = linePosition.AtEnd = linePosition.AtStart = linePosition.Horizontal =
                                            linePosition.Left = linePosition.Perpendicular = linePosition.ProduceCurvedLabels =
                                            linePosition.Right = false;
                linePosition.InLine = linePosition.OnTop = linePosition.Parallel = true;
            }
            ((ILabelEngineLayerProperties)anProperties).BasicOverposterLayerProperties.LineLabelPosition = linePosition;


            // Point layers get priorities of 3 for above-centre, above-left and centre-left, 2 for
            // above-right, below-centre and centre-right, and 1 for below-right.
            if (TargetFeatureLayer.FeatureClass.ShapeType == ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint)
            {
                IPointPlacementPriorities priorities = labelProperties.BasicOverposterLayerProperties.PointPlacementPriorities;
                priorities.AboveCenter = priorities.AboveLeft = priorities.CenterLeft = 3;
                priorities.AboveRight = priorities.BelowCenter = priorities.CenterRight = 2;
                priorities.BelowRight = 1;
                labelProperties.BasicOverposterLayerProperties.PointPlacementPriorities = priorities;
            }

            var labelExpression = LabelingExpression;
            var labelingFormat = (ISingleColorLabelingFormat)LabelingFormat;
            var targetElement = TargetElement;
            // The colour is evaluated once and written into the CLR tag of the generated function.
            var labelColor = labelingFormat.CreateTextColor(targetElement);

            ApplyLabelingExpressionToLabelingGroup(
                labelEngineProperties: labelProperties,
                labelExpression: labelExpression,
                labelColor: labelColor,
                targetElement: targetElement);

            // The text symbol comes from the same format and element as the colour.
            labelProperties.Symbol = labelingFormat.CreateTextSymbol(targetElement);

            return anProperties;
        }


        #endregion
    }
}
