/*
 * Expression builder whose list holds the supplied fixed entries, then optional free-text and
 * attribute-field entries. The write-only properties must be set before UpdateControl, which
 * stores the expression and then initializes the base controls.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using FOG.Project.DorneTia.Settings.Labelling;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    internal class SingleAreaLabelContentControl : LabelExpressionConstructorControl
    {
        public IList<ILabellingEntryGenerator> ImmutableGenerators { private get; set; }
        public bool AllowFreeText { private get; set; }
        public bool AllowAttributes { private get; set; }
        public ILayerFields TargetLayerFields { private get; set; }

        public void UpdateControl(ILabelExpression labelExpression)
        {
            // The expression is assigned first because initialization renders it.
            LabelingExpression = labelExpression;
            InitializeBaseControls(TargetLayerFields);
        }

        protected override IList<ILabellingEntryGenerator> CollectGenerators()
        {
            // List order is fixed entries, free text, attribute; ImmutableGenerators must be
            // non-null, since AddRange throws on null.
            List<ILabellingEntryGenerator> generators = new List<ILabellingEntryGenerator>();

            //immutable values
            generators.AddRange(ImmutableGenerators);

            //free text
            if (AllowFreeText)
            {
                generators.Add(new FreeTextEntryGenerator(
                    Resources.LABEL_FREE_TEXT, this));
            }

            //attribute field
            if (AllowAttributes)
            {
                generators.Add(new AttributeFieldEntryGenerator(
                    Resources.LABEL_AREA_ATTRIBUTE, this));
            }

            return generators;
        }
    }
}
