/*
 * Keeps the label text expressions of several area elements, lets a content page edit them, and
 * stores them as nested property nodes. Each labeling task names an element, and its ElementName
 * selects the matching context in the shared collection. CreateControl gives the page a clone of
 * that collection, and Apply later passes that clone to Assign on the live collection.
 * WriteToProperties and InitializeFromProperties walk the same non-null tasks: one writes a node
 * per element holding its expression tree, and the other reads that node back into the live
 * contexts.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Provides a settings object providing settings for the HE Core area layers
    /// </summary>
    public abstract class AreaLabelingContentSettings : FogSettings
    {
        private System.Collections.Generic.IList<AreaLabelingTask> m_labelingTasks;
        /// <summary>
        /// Clone that the page edits; null until CreateControl runs, and null again after Apply has
        /// used it.
        /// </summary>
        private ILabelingContextCollection m_dirtyLabelingContexts;
        private ILabelingContextCollection m_labelingContexts;
        private IFogStructure m_projectStructure;

        /// <summary>
        /// Turns a stored child node back into a subexpression object in
        /// InitializeExpressionFromProperties.
        /// </summary>
        protected HeCoreLabelExpressionFactory m_labelExpressionFactory;

        protected AreaLabelingContentSettings(ICalveNia project, IList<AreaLabelingTask> labelingTasks, ILabelingContextCollection labelingContexts)
            : base(project.ConfigurationManager.Extension)
        {
            Name = "Content";

            m_labelingTasks = labelingTasks;
            m_labelingContexts = labelingContexts;
            m_projectStructure = project.Structure;

            m_labelExpressionFactory = new HeCoreLabelExpressionFactory();
        }

        public override string DisplayName
        {
            get
            {
                return Properties.Resources.SETTINGS_CONTENT;
            }
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            // Each new page works on a new clone taken from the live contexts, not on the live
            // collection itself.
            m_dirtyLabelingContexts = (ILabelingContextCollection)m_labelingContexts.Clone();
            var control = new AreaLabellingSettingsContentControl(m_projectStructure);
            control.LabelingTasks = m_labelingTasks;
            control.LabelingContexts = m_dirtyLabelingContexts;
            control.UpdateBindings();
            return control;
        }

        public override void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            // Null entries in the task list are skipped, and the rest are mapped to their contexts
            // by element name. For an element "A" whose container holds two parts, the output is a
            // node "A", a child named after the container's type, and under that one node per
            // part, each named after the part's type.
            var labelingExpressions = m_labelingTasks.Where(areaTask => areaTask != null).Select(areaTask => m_labelingContexts[areaTask.ElementName]);
            foreach (var labelingContext in labelingExpressions)
            {
                var labelExpression = labelingContext.Expression;

                var arrayTask = new FOG.Common.FOGArrayProperty() { Name = labelingContext.ElementName };
                WriteExpressionToProperties(labelExpression, arrayTask);
                arrayProperty.ArrayProperties.AddProperty(arrayTask);
            }
        }

        /// <summary>
        /// Writes one node per expression, named after its runtime type. It recurses into contained
        /// expressions before attaching the node, so the node tree mirrors the expression tree.
        /// </summary>
        private void WriteExpressionToProperties(ILabelExpression labelExpression, IFOGArrayProperty arrayProperty)
        {
            // add the expression itself
            var arrayExpression = new FOG.Common.FOGArrayProperty() { Name = labelExpression.GetType().Name };

            // write its properties
            this.FillProperty(labelExpression, arrayExpression);

            // write contained expressions
            if (labelExpression.ContainsSubexpressions)
            {
                foreach (var subexpression in labelExpression.ContainedExpressions)
                {
                    WriteExpressionToProperties(subexpression, arrayExpression);
                }
            }

            arrayProperty.ArrayProperties.AddProperty(arrayExpression);
        }

        public override void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            var labelingExpressions = m_labelingTasks.Where(areaTask => areaTask != null).Select(areaTask => m_labelingContexts[areaTask.ElementName]);
            foreach(var labelingContext in labelingExpressions)
            {
                var arrayLabelingExpression = arrayProperty
                    .ArrayProperties.GetPropertyByName(labelingContext.ElementName)
                    .FirstOrDefault();

                // An element with no stored node keeps its current expression.
                if (arrayLabelingExpression != null)
                {
                    InitializeExpressionFromProperties(labelingContext.Expression, arrayLabelingExpression);
                }
            }
        }

        private void InitializeExpressionFromProperties(ILabelExpression labelExpression, IFOGArrayProperty expressionArrayProperty)
        {
            // The stored root must be named after LabelContainerExpression; a root with any other
            // name leaves the expression untouched.
            var arrayContainer = expressionArrayProperty.ArrayProperties.GetPropertyByName(typeof(LabelContainerExpression).Name).FirstOrDefault();
            if (arrayContainer == null)
                return;

            this.InitializeObjectFromProperties(labelExpression, arrayContainer);

            // Existing children are removed after the container's own properties are read, so the
            // loaded parts replace the current content instead of adding to it.
            labelExpression.ClearAll();

            var subExpressionProperties = arrayContainer.ArrayProperties;
            for (int i = 0; i < subExpressionProperties.Count; ++i)
            {
                var arraySubExpression = subExpressionProperties.GetProperty(i);
                // A node the factory cannot turn into an expression yields null and is skipped.
                var subExpression = m_labelExpressionFactory.InstantiateExpressionForProperty(arraySubExpression);
                if (subExpression != null)
                {
                    // apply the content
                    this.InitializeObjectFromProperties(subExpression, arraySubExpression);

                    // apply it
                    labelExpression.AppendExpression(subExpression);
                }
            }

            // Marks the freshly loaded state as unmodified, so loading does not count as an edit.
            labelExpression.SetUnmodified();
        }

        public override void Apply()
        {
            // An Apply without a prior CreateControl, or a second Apply, finds no clone and only
            // runs the base logic.
            if (m_dirtyLabelingContexts != null)
            {
                m_labelingContexts.Assign(m_dirtyLabelingContexts);
                m_dirtyLabelingContexts = null;
            }

            base.Apply();
        }
    }
}
