/*
 * Turns a labelling expression and a labelling format into ArcObjects label-engine settings for
 * one feature layer. A concrete generator first binds to an element through
 * InitializeBaseLayerBinding, which also resolves that element's feature layer, and receives its
 * expression and format through InitializeLabelingSettings. ConstructAnnotations, defined by
 * subclasses, then builds annotation groups and passes each to
 * ApplyLabelingExpressionToLabelingGroup. That method gathers every field the expression tree uses
 * and writes a VBScript FindLabel function. The function takes those fields as parameters and
 * wraps the label text in a colour tag.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using System.Drawing;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// base class for all layer labelling generators.
    /// contains base layer binding and basic methods for concrete implementations
    /// </summary>
    public abstract class BaseLayerLabelingGenerator : ILayerLabelingGenerator
    {
        #region static fields

        /// <summary>
        /// Name of the VBScript function the label engine calls; both the hand-written function
        /// header and the engine-built fallback use it.
        /// </summary>
        protected const string FIND_LABEL_FUNCTION_NAME = "FindLabel";

        #endregion

        #region public

        #region binding

        public IGeoFeatureLayer TargetFeatureLayer { get; private set; }
        public IFogElement TargetElement { get; private set; }

        /// <summary>
        /// The direct cast throws if the element is not an IFogDataLayerSet, while the "as" cast
        /// leaves TargetFeatureLayer null when the layer is not a geo feature layer; a null element
        /// clears both properties.
        /// </summary>
        protected void InitializeBaseLayerBinding(IFogElement targetElement)
        {
            TargetElement = targetElement;
            TargetFeatureLayer =
                TargetElement != null
                    ? ((IFogDataLayerSet)TargetElement).ESRIFeatureLayer as IGeoFeatureLayer
                    : null;
        }


        #endregion

        #region ILayerLabelingGenerator Members

        public abstract void ConstructAnnotations();


        #endregion

        #region ILabelGenerator Members

        /// <summary>
        /// Stays false until a binding has produced a geo feature layer.
        /// </summary>
        public bool CanGenerateLegend
        {
            get { return TargetFeatureLayer != null; }
        }

        public ILabelExpression LabelingExpression
        {
            get;
            protected set;
        }

        public ILabelingFormat LabelingFormat
        {
            get;
            protected set;
        }

        /// <summary>
        /// Stores both settings without checks; overrides may validate the arguments before calling
        /// this.
        /// </summary>
        public virtual void InitializeLabelingSettings(
                ILabelExpression labelingExpression,
                ILabelingFormat labelingFormat)
        {
            LabelingExpression = labelingExpression;
            LabelingFormat = labelingFormat;
        }

        #endregion

        #endregion

        #region protected

        #region some basic helper functions

        //collect all fields that are used by the labeling expression (possibly in sub-expressions)
        //return fieldnames with alias of public name
        protected IEnumerable<string> CollectAllFieldUsagesInExpression(ILabelExpression expression)
        {
            // Fields of this node are yielded first, then those of every contained expression,
            // depth first. The same name can come back more than once, and the caller removes
            // repeats with a HashSet. An expression that is neither single nor multi field yields
            // nothing of its own but is still searched for subexpressions.
            ISingleFieldLabelExpression singleFieldExpression = expression as ISingleFieldLabelExpression;
            IMultiFieldLabelExpression multiFieldExpression = expression as IMultiFieldLabelExpression;

            if (singleFieldExpression != null)
            {
                yield return singleFieldExpression.GetQualifiedFieldName(TargetElement);
            }
            else if (multiFieldExpression != null)
            {
                foreach (var fieldName in multiFieldExpression.GetAllQualifiedFieldNames(TargetElement))
                {
                    yield return fieldName;
                }
            }

            foreach (ILabelExpression subexpression in expression.ContainedExpressions)
            {
                foreach (var fieldName in CollectAllFieldUsagesInExpression(subexpression))
                {
                    yield return fieldName;
                }
            }
        }

        /// <summary>
        /// Example of the generated text for fields A and B and pure red: "Function FindLabel ([A],
        /// [B])", then each preparatory snippet, then "Dim mylabel", "mylabel =
        /// &lt;expression&gt;", then FindLabel = "&lt;CLR red='255' green='0' blue='0'&gt;" &amp;
        /// mylabel &amp; "&lt;/CLR&gt;" and "End Function", each on its own line.
        /// </summary>
        protected virtual void ApplyLabelingExpressionToLabelingGroup(ILabelEngineLayerProperties labelEngineProperties,
                            ILabelExpression labelExpression, Color labelColor,
                            IFogElement targetElement)
        {
            // With UseCodedValue false, field values are passed to FindLabel as stored rather than
            // as domain descriptions.
            IAnnotationExpressionEngine expressionEngine = new AnnotationVBScriptEngine
            {
                UseCodedValue = false
            };
            labelEngineProperties.ExpressionParser = expressionEngine;
            // Marks the expression as a full function rather than a simple field expression, which
            // the generated FindLabel needs.
            labelEngineProperties.IsExpressionSimple = false;

            // The set drops repeated field names; the parameter order follows the set's
            // enumeration.
            HashSet<string> fieldSet = new HashSet<string>(CollectAllFieldUsagesInExpression(labelExpression));

            if (fieldSet.Count > 0)
            {
                string parameters = String.Join(
                    ", ",
                    fieldSet.Select(fieldName => String.Format("[{0}]", fieldName)).ToArray());

                string expression =
                    String.Format("Function {0} ({1})", FIND_LABEL_FUNCTION_NAME, parameters)
                    + Environment.NewLine;

                // Preparatory VB code from subexpressions is placed before mylabel is assigned, so
                // whatever it declares is available to the label expression.
                expression = labelExpression.GetAllSubexpressionsRequiringPreparatoryVbCode(targetElement)
                                            .Aggregate(expression, (current, preparatoryCodeExpression) => current
                                                   + preparatoryCodeExpression.GetPersonalPreparatoryVbExpression(targetElement)
                                                   + Environment.NewLine);

                expression += "Dim mylabel" + Environment.NewLine;
                expression += "mylabel = " + labelExpression.ToVbExpression(targetElement) + Environment.NewLine;
                expression += String.Format("FindLabel = \"<CLR red='{0}' green='{1}' blue='{2}'>\" & mylabel & \"</CLR>\"",
                                            labelColor.R, labelColor.G, labelColor.B) + Environment.NewLine;
                expression += "End Function" + Environment.NewLine;

                labelEngineProperties.Expression = expression;
            }
            else
            {
                // When no field is referenced, the engine builds FindLabel from empty arguments
                // and an empty body, and no colour tag is added.
                labelEngineProperties.Expression =
                    expressionEngine.CreateFunction(FIND_LABEL_FUNCTION_NAME, String.Empty, String.Empty);
            }
        }

        #endregion

        #endregion
    }
}
