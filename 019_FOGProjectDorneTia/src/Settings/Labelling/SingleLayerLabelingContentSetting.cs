using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Settings page for the label content of one layer. The page edits a clone of the expression
    /// (m_dirtyLabelExpression, made by the subclass's CreateControl); Apply copies it back only
    /// when it was changed.
    /// </summary>
    public abstract class SingleLayerLabelingContentSetting : FogSettings
    {
        protected ILabelExpression m_dirtyLabelExpression;
        protected IGeoFeatureLayer m_targetGeoFeatureLayer;

        private readonly HeCoreLabelExpressionFactory m_labelExpressionFactory = new HeCoreLabelExpressionFactory();

        /// <summary>
        /// The expression starts with the subclass's default content.
        /// </summary>
        protected SingleLayerLabelingContentSetting(ICalveNia project, string elementName)
            : base(project.ConfigurationManager.Extension)
        {
            Name = "Content";

            var element = project.Structure[elementName] as IFogDataLayerSet;
            m_targetGeoFeatureLayer = element != null ? element.ESRIFeatureLayer as IGeoFeatureLayer : null;

            LabelExpression = new LabelContainerExpression();
            FillDefaultLabelExpression();
        }

        public ILabelExpression LabelExpression { get; private set; }

        public override string DisplayName
        {
            get { return Properties.Resources.SETTINGS_CONTENT; }
        }

        protected abstract void FillDefaultLabelExpression();

        /// <summary>
        /// Writes the expression tree: one node per expression, named after its type, with its
        /// sub-expressions nested.
        /// </summary>
        public override void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            WriteExpressionToProperties(LabelExpression, arrayProperty);
        }

        private void WriteExpressionToProperties(ILabelExpression labelExpression, IFOGArrayProperty arrayProperty)
        {
            var arrayExpression = new FOG.Common.FOGArrayProperty() { Name = labelExpression.GetType().Name };
            this.FillProperty(labelExpression, arrayExpression);
            foreach (var subexpression in labelExpression.ContainedExpressions)
            {
                WriteExpressionToProperties(subexpression, arrayExpression);
            }
            arrayProperty.ArrayProperties.AddProperty(arrayExpression);
        }

        /// <summary>
        /// A saved tree replaces the default content; without one the defaults stay.
        /// </summary>
        public override void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            var arrayContainer = arrayProperty.ArrayProperties.GetPropertyByName(typeof(LabelContainerExpression).Name).FirstOrDefault();
            if (arrayContainer == null)
                return;

            this.InitializeObjectFromProperties(LabelExpression, arrayContainer);
            LabelExpression.ClearAll();

            var subExpressionProperties = arrayContainer.ArrayProperties;
            for (int i = 0; i < subExpressionProperties.Count; ++i)
            {
                var arraySubExpression = subExpressionProperties.GetProperty(i);
                var subExpression = m_labelExpressionFactory.InstantiateExpressionForProperty(arraySubExpression);
                if (subExpression != null)
                {
                    this.InitializeObjectFromProperties(subExpression, arraySubExpression);
                    LabelExpression.AppendExpression(subExpression);
                }
            }

            LabelExpression.SetUnmodified();
        }

        public override void Apply()
        {
            if (m_dirtyLabelExpression != null)
            {
                if (m_dirtyLabelExpression.IsModified)
                {
                    LabelExpression.Assign(m_dirtyLabelExpression);
                }
                m_dirtyLabelExpression = null;
            }
            base.Apply();
        }
    }
}
